/*
 * Drives the world-map tour bus between levels. SeedConnectionList turns the active continent's
 * level requirements into a two-way road graph of waypoint lists, and SetToLevel places the bus at
 * a level. SetDestination then searches that graph for the route with the fewest hops, and Update
 * walks its waypoints at a speed scaled to the trip's length. On arrival Update invokes the
 * caller's callback once; along the way it turns the van toward its direction of travel, plays
 * start and stop animations and sounds, and spawns smoke.
 */
using UnityEngine;
using System.Collections.Generic;

public class TourBus : MonoBehaviour {

    Transform myTransform;
    Transform vanTransform;

    [SerializeField]
    GameObject smokePrefab;
    Animator animator;

    /// <summary>
    /// Waypoints of the current trip, joined from the chosen route's segments.
    /// </summary>
    List<Vector3> path = new List<Vector3>();

    /// <summary>
    /// Every complete route that GetPathIds finds, each one a list of one-hop segments; FindPath
    /// keeps the shortest.
    /// </summary>
    List<List<PathStruct>> pathList = new List<List<PathStruct>>();

    int pathIndex = 0;

    public delegate void DestinationReached();
    DestinationReached destinationReached;

    const float defaultTravelSpeed = 25f;
    const float defaultLerpSpeed = 5f;

    /// <summary>
    /// Minimum and maximum trip duration, in seconds, that SetMoveSpeed enforces.
    /// </summary>
    readonly Vector2 travelSpeedClamp = new Vector2(1, 3);

    float travelSpeed = 0f;
    float lerpSpeed = 0f;

    Vector3 targetPosition;

    float scaleDirection;
    float lastSpawntime;
    float smokeSpawnCooldown = 0.75f;

    Vector3 lastPos;

    WorldMapLevel currentLevel;

    bool move = false;
    bool busStop = false;

    /// <summary>
    /// Road graph keyed by level code; each entry maps neighbouring level codes to the waypoints
    /// that lead there.
    /// </summary>
    Dictionary<int, ConnectionItem> connectionList = new Dictionary<int, ConnectionItem>();
	// Use this for initialization
	void Start () {
        myTransform = transform;
        vanTransform = myTransform.Find("VanHolder");
        animator = myTransform.Find("VanHolder/Van").GetComponent<Animator>();

        scaleDirection = vanTransform.localScale.x;
        lastPos = myTransform.position;
        lastSpawntime = -1;
    }

    public void SeedConnectionList()
    {
        connectionList.Clear();
        List<DBItem> continentLevels = DB.instance.GetCategory((int)Categories.LEVELS).getItemsFromSubCategory(WorldMapController.Instance.GetActiveContinent().ID);
        foreach(DBItem item in continentLevels)
        {
            var levelRequirement = item.GetItemType().levelRequirement;
            
            // levelRequirement is a comma-separated list of required level codes; empty and zero
            // entries are skipped, and an entry's position i selects which of this level's paths
            // links to that requirement.
            string[] split = levelRequirement.Split(',');
            for (int i = 0; i < split.Length; i++)
            {
                if(split[i] == string.Empty)
                {
                    continue;
                }
                int targetID = int.Parse(split[i]);
                if(targetID == 0)
                {
                    continue;
                }

                WorldMapLevel endLvl = WorldMapController.Instance.GetLevel(item.code);                
                if(endLvl == null)
                {
                    continue;
                }
                
                // Locked roads are left out, so the bus cannot route through them.
                if(!endLvl.PathUnlocked(i))
                {
                    continue;
                }
                
                List<Vector3> points = new List<Vector3>(endLvl.GetPath(i));

                if(!connectionList.ContainsKey(targetID))
                {
                    connectionList.Add(targetID, new ConnectionItem(targetID));                                        
                }
                // The stored points run from the required level toward this level: used forward
                // they end at this level's endpoint, and reversed they form the way back, ending
                // at the required level's endpoint.
                connectionList[targetID].AddPath(item.code, points, GetEndPoint(WorldMapController.Instance.GetLevel(item.code)), false);

                if (!connectionList.ContainsKey(item.code))
                {
                    connectionList.Add(item.code, new ConnectionItem(item.code));
                }
                connectionList[item.code].AddPath(targetID, points, GetEndPoint(WorldMapController.Instance.GetLevel(targetID)), true);                
            }
        }
    }

	// Update is called once per frame
	void Update () {

        if(move)
        {
            // targetPosition is a leading point that slides along the waypoints at travelSpeed;
            // once within 0.2 of a waypoint it snaps to it and moves on to the next.
            if (pathIndex != path.Count)
            {
                targetPosition = Vector3.MoveTowards(targetPosition, new Vector3(path[pathIndex].x, path[pathIndex].y, transform.position.z), travelSpeed * Time.deltaTime);

                if (Vector3.Distance(targetPosition, new Vector3(path[pathIndex].x, path[pathIndex].y, transform.position.z)) < 0.2f)
                {
                    targetPosition = new Vector3(path[pathIndex].x, path[pathIndex].y, transform.position.z);
                    pathIndex++;
                }
            }

            float dist = Vector3.Distance(myTransform.position, new Vector3(path[path.Count - 1].x, path[path.Count - 1].y, transform.position.z));

            // The bus itself eases toward that leading point, which smooths corners and keeps the
            // bus slightly behind it.
            myTransform.position = Vector3.Lerp(myTransform.position, targetPosition, lerpSpeed * Time.deltaTime);
            
            // Arrival needs every waypoint consumed and the bus within 0.2 of the last one; the
            // callback then runs once and movement stops.
            if (pathIndex == path.Count && dist < 0.2f)
            {                
                destinationReached();
                move = false;
            }

            // Braking starts once per trip, when fewer than five waypoints remain and the bus is
            // within travelSpeed / 2.5 of the end, which is 10 units at the default speed of 25.
            if (dist < travelSpeed / 2.5f && !busStop && (path.Count - pathIndex) < 5)
            {
                animator.SetTrigger("TriggerStop");
                AudioController.Instance.FadeSound(SoundClip.BusMove, 0, .5f);
                AudioController.Instance.PlaySound(SoundClip.BusStop);
                busStop = true;
            }

            Animation();

            // A smoke puff spawns every smokeSpawnCooldown seconds until braking starts;
            // lastSpawntime starts at -1, so the first puff comes at once.
            if(lastSpawntime + smokeSpawnCooldown < Time.time && !busStop)
            {
                SpawnSmoke();
            }
        }	
	}

    void Animation()
    { 
        // Keeps the van's original x scale size and signs it by last frame's horizontal motion:
        // positive after moving right, negative otherwise, including when the bus did not move
        // sideways.
        vanTransform.localScale = new Vector3(scaleDirection * (myTransform.position.x - lastPos.x > 0 ? 1 : -1), vanTransform.localScale.y, vanTransform.localScale.z);
        lastPos = myTransform.position;
    }

    /// <summary>
    /// Returns false and calls the callback at once when the bus is already at the level. Otherwise
    /// it builds the route from currentLevel, which SetToLevel must have set, starts the trip and
    /// returns true.
    /// </summary>
    public bool SetDestination(WorldMapLevel level, DestinationReached desDelegate)
    {
        destinationReached = desDelegate;
        if(currentLevel == level)
        {
            destinationReached();
            return false;
        }

        pathIndex = 0;
        FindPath(level);

        move = true;
        busStop = false;
        targetPosition = new Vector3(path[pathIndex].x, path[pathIndex].y, transform.position.z);        
        animator.SetTrigger("TriggerStart");
        AudioController.Instance.SetSoundClipVolume(SoundClip.BusMove, 1);
        AudioController.Instance.PlaySound(SoundClip.BusMove);
        SetMoveSpeed();
        currentLevel = level;
        return true;
    }

    /// <summary>
    /// Sizes the speed so the trip lasts between 1 and 3 seconds: the default speed of 25 is kept
    /// when the trip fits, otherwise speed becomes length divided by the nearer bound. A 100-unit
    /// route would take 4 s, so speed becomes 100 / 3 ≈ 33.3 and lerpSpeed 33.3 / 25 × 5 ≈ 6.7; a
    /// 10-unit route would take 0.4 s, so speed becomes 10 and lerpSpeed 2.
    /// </summary>
    void SetMoveSpeed()
    {
        float dist = 0;
        Vector3 currentPoint = targetPosition;
        // Sums segment lengths starting from the first waypoint, which targetPosition holds when
        // this runs.
        foreach(Vector3 v in path)
        {         
            dist += Vector3.Distance(currentPoint, v);
            currentPoint = v;
        }
        float time = dist / defaultTravelSpeed;

        if (time < travelSpeedClamp.x)
        {
            travelSpeed = dist / travelSpeedClamp.x;
        }
        else if (time > travelSpeedClamp.y)
        {
            travelSpeed = dist / travelSpeedClamp.y;
        }
        else
        {
            travelSpeed = defaultTravelSpeed;
        }
        lerpSpeed = travelSpeed / defaultTravelSpeed * defaultLerpSpeed;
    }

    void FindPath(WorldMapLevel level)
    {
        path.Clear();
        pathList.Clear();

        WorldMapLevel start = currentLevel;

        GetPathIds(new List<PathStruct>(), start, level.GetCode(), 0, start.GetCode());

        // Routes are ranked by hop count, not by distance.
        pathList.Sort((List<PathStruct> l1, List<PathStruct> l2) =>
        {
            return l1.Count.CompareTo(l2.Count);
        }
        );

        // FindPath takes pathList[0], so at least one route must exist; Reaches can tell this
        // beforehand.
        foreach (PathStruct l in pathList[0])
        {
            path.AddRange(l.path);
        }
    }

    /// <summary>
    /// Depth-first route search from level toward target. The start level and neighbours already on
    /// currentPath are excluded, so no route visits a level twice. Keys are walked from last to
    /// first: each one except index 0 branches into a recursive call with a copy of the path, while
    /// index 0 extends this path in place and becomes the loop's next level. A level with no usable
    /// neighbour ends the call without a route; reaching target adds currentPath to pathList.
    /// </summary>
    void GetPathIds(List<PathStruct> currentPath, WorldMapLevel level, int target, int pathIndex, int startID)
    {
        // Caps this call's loop at 25 steps; a call that hits the cap records no route.
        int failsafe = 25;
        bool anyConnection = false;

        WorldMapLevel lvl = level;

        while(lvl.GetCode() != target)
        {
            failsafe--;
            if (failsafe <= 0)
            {
                break;
            }
            anyConnection = true;
            
            if(lvl.GetCode() <= 0)
            {
                break;
            }
            
            ConnectionItem connection = connectionList[lvl.GetCode()];
            
            List<int> connectionKeys = new List<int>(connection.path.Keys);
            if(connectionKeys.Contains(startID))
            {
                connectionKeys.Remove(startID);
            }

            for(int i = 0; i < currentPath.Count; i++)
            {
                if(connectionKeys.Contains(currentPath[i].id))
                {
                    connectionKeys.Remove(currentPath[i].id);
                }
            }

            for(int i = connectionKeys.Count - 1; i >= 0; i--)
            {
                int levelReq = connectionKeys[i];
                if(levelReq == 0)
                {
                    continue;
                }

                if(currentPath.FindIndex(x => x.id == levelReq) == -1)
                {
                    anyConnection = false;
                    if(i == 0)
                    {                        
                        
                        currentPath.Add(new PathStruct(levelReq, connectionList[lvl.GetCode()].path[levelReq].path, connectionList[lvl.GetCode()].path[levelReq].reverse));
                        
                        lvl = WorldMapController.Instance.GetLevel(levelReq);
                        
                    }
                    else
                    {                        
                        List<PathStruct> newPath = new List<PathStruct>(currentPath);
                        newPath.Add(new PathStruct(levelReq, connectionList[lvl.GetCode()].path[levelReq].path, connectionList[lvl.GetCode()].path[levelReq].reverse));
                        GetPathIds(newPath, WorldMapController.Instance.GetLevel(levelReq), target, i, startID);                        
                    }
                }
            }
            if(anyConnection)
            {
                break;
            }
            pathIndex = 0;
        }
        // A call that starts at target records, unchanged, the path it arrived with.
        if(failsafe > 0 && !anyConnection && lvl.GetCode() == target)
        {
            pathList.Add(currentPath);
        }
    }
    
    public void SetToLevel(WorldMapLevel level)
    {
        currentLevel = level;
        SetPosition(GetEndPoint(level));
    }

    /// <summary>
    /// True when the seeded roads lead from the bus's level to the level, so FindPath finds a route.
    /// </summary>
    public bool Reaches(WorldMapLevel level)
    {
        List<int> reached = new List<int> { currentLevel.GetCode() };
        // reached grows while it is being walked, so this loop is a breadth-first search; each
        // code is added once.
        for (int n = 0; n < reached.Count; n++)
        {
            if (!connectionList.ContainsKey(reached[n]))
            {
                continue;
            }
            foreach (int code in connectionList[reached[n]].path.Keys)
            {
                if (!reached.Contains(code))
                {
                    reached.Add(code);
                }
            }
        }
        return reached.Contains(level.GetCode());
    }

    Vector3 GetEndPoint(WorldMapLevel level)
    {
        if(level == null)
        {
            return Vector3.zero;
        }
        // The bus stands 4 units above the level's position; a null level gives the origin.
        return new Vector3(level.transform.position.x, level.transform.position.y + 4, level.transform.position.z);
    }

    void SetPosition(Vector3 pos)
    {
        transform.position = new Vector3(pos.x, pos.y, transform.position.z);
    }

    public void SpawnSmoke()
    {
        lastSpawntime = Time.time;
        Instantiate(smokePrefab);
    }

    /// <summary>
    /// A struct, but its dictionary is a shared reference, so AddPath called on the copy returned
    /// by connectionList's indexer still updates the stored entry.
    /// </summary>
    struct ConnectionItem
    {
        public int code;
        public Dictionary<int, ConnectionPathItem> path;
        public ConnectionItem(int code)
        {            
            this.code = code;
            path = new Dictionary<int, ConnectionPathItem>();
        }

        /// <summary>
        /// The first path added toward a neighbour is kept and later ones for that neighbour are
        /// ignored; the points are copied, reversed when asked, and closed with the endpoint of the
        /// level they reach.
        /// </summary>
        public void AddPath(int nextItem, List<Vector3> path, Vector3 endPoint, bool reverse)
        {
            if (!this.path.ContainsKey(nextItem))
            {
                List<Vector3> newPath = new List<Vector3>(path);
                if(reverse)
                {
                    newPath.Reverse();
                }
                newPath.Add(endPoint);
                this.path.Add(nextItem, new ConnectionPathItem(reverse, newPath));
            }
        }

        public struct ConnectionPathItem
        {            
            public List<Vector3> path;
            public bool reverse;
            public ConnectionPathItem(bool reverse, List<Vector3> path)
            {
                this.path = path;
                this.reverse = reverse;
            }
            
        }
    }

    struct PathStruct
    {
        public int id;
        public List<Vector3> path;
        public bool reverse;
        public PathStruct(int id, List<Vector3> path, bool reverse)
        {
            this.id = id;
            this.path = path;
            this.reverse = reverse;
        }
    }
}
