/*
 * Runs a floor gap obstacle inside the crowd rows. On the first Update it takes a gap id from the
 * crowd handler, spawns the gap and moves onto the first of three rows. Then each frame it
 * stretches its supports, barriers and floor quad to the last crowd item. As the player passes, it
 * switches the shared height collider off and back on, and it reports a fall as a collision.
 * OnDisable rejoins the rows, restores the collider and reports a missed gap.
 */
using UnityEngine;

public class Gap : MonoBehaviour 
{
	private bool spawned;
	private int gapId = -1;

	[SerializeField]
	private Material floorMat;

	private ScrollController sController;
	private CrowdHandler cHandler;
	private float [] positions;

	private Transform frontSupportFront, frontSupportBack, backSupportFront, backSupportBack,
			frontBarrier, backBarrier, floor, mainCam;
	private Mesh mesh;
    private Vector3[] vertices;

	private GameObject firstRow, middleRow, lastRow;
	private ScrollItem last;
	private float planeScale;
	
	// Use this for initialization
	void Start () 
	{
		// get the parts we need to adjust
		frontSupportFront = transform.FindChild("FrontSupportFront");
		frontSupportBack = transform.FindChild("FrontSupportBack");

		backSupportFront = transform.FindChild("BackSupportFront");
		backSupportBack = transform.FindChild("BackSupportBack");

		frontBarrier = frontSupportFront.FindChild("Barrier");
		backBarrier = backSupportFront.FindChild("Barrier");

		floor = frontSupportFront.FindChild("Floor");

		// The floor is tilted a fixed 350 degrees about x, and its four vertices are rewritten
		// each frame.
		floor.rotation = Quaternion.Euler(350f, 0, 0);
		floor.GetComponent<MeshRenderer>().material = floorMat;
		mesh = floor.GetComponent<MeshFilter>().mesh;
        floor.GetComponent<MeshRenderer>().sortingLayerName = "Floor";

		// mesh.vertices returns a copy, so the edited array is assigned back later.
		vertices = mesh.vertices;
			    
		cHandler = GameController.Instance.ScrollController.GetCrowdHandler();
		sController = GameController.Instance.ScrollController;

        heightCollider = GameController.Instance.HeightCollider;
		
        player = GameController.Instance.Player;

		mainCam = Camera.main.transform;

	}

	private bool lastFound = false;
	private GameObject player;
    
    HeightColliders heightCollider;
    bool triggeredCollider = false;

	[SerializeField] bool disable = false;

	private float prevXPos;
	// Update is called once per frame
	void Update () 
	{
		// spawned is false after each disable, so every reuse runs Init again.
		if (!spawned)
			Init ();
		else
		{
			if (last.transform != null)
			{
				if (lastFound)
				{
					// The back supports follow the last crowd item, 0.7 in from its start and 0.75
					// in from its end. Both keep frontSupportBack's y and z.
					frontSupportBack.position = new Vector3(last.transform.position.x + 0.7f, frontSupportBack.position.y, frontSupportBack.position.z);
					backSupportBack.position = new Vector3(last.transform.position.x + last.width - 0.75f, frontSupportBack.position.y, frontSupportBack.position.z);
				
					// For example, supports 4 apart locally give 0.15 + 2.5 = 2.65, plus a tenth
					// of the camera's distance past the front support.
					float barrierScaleX = 0.15f + ((frontSupportBack.localPosition.x - frontSupportFront.localPosition.x) * 0.625f);
					barrierScaleX += (mainCam.position.x - frontSupportFront.position.x)/10;
					frontBarrier.localScale = new Vector3(barrierScaleX, frontBarrier.localScale.y, frontBarrier.localScale.z);
				
					// The back barrier's scale is negative, which mirrors it.
					barrierScaleX = -0.15f - ((backSupportFront.localPosition.x - backSupportBack.localPosition.x) * 0.625f);
					barrierScaleX += -0.15f + (mainCam.position.x - backSupportFront.position.x)/10;
					backBarrier.localScale = new Vector3(barrierScaleX, backBarrier.localScale.y, backBarrier.localScale.z);
					
					// The four corners span the gap between the supports at y -0.25, from z 0 to z
					// 2.
					vertices[0] = new Vector3(frontSupportFront.localPosition.x, -.25f, 0f);
					vertices[1] = new Vector3(backSupportBack.localPosition.x - .5f, -.25f, 2f);
					vertices[2] = new Vector3(backSupportFront.localPosition.x, -.25f, 0f);
					vertices[3] = new Vector3(frontSupportBack.localPosition.x - .5f, -.25f, 2f);
					

					mesh.vertices = vertices;
					// The bounds are recomputed so culling uses the stretched quad.
					mesh.RecalculateBounds();
					floor.localPosition = Vector3.zero;
				}
			}
			else
			{
				// Once the last item is gone, stretching stops until the next Init.
				lastFound = false;
			}
			
			if (!disable)
			{
                // The player crossing the front support switches the height collider off so they
                // can drop into the gap. triggeredCollider keeps this from running again.
                if (heightCollider.IsColliderActive() && !triggeredCollider)
                {
                    if (frontSupportFront.position.x < player.transform.position.x)
                    {
                        triggeredCollider = true;
                        heightCollider.SetColliderActive(false);
                    }
                }
                else
                {
                    // Passing the back support restores the collider and ends the checks.
                    if (backSupportFront.position.x < player.transform.position.x )
                    {
                        heightCollider.SetColliderActive(true);
                        disable = true;
                    }

                    // Falling to y -1.5 or lower counts as hitting the gap.
                    if (player.transform.position.y <= -1.5f)
                    {
                        GameController.Instance.Player.GetComponent<StateSwitcher>().GetCurrentControl().Collision("Obstacle_Gap", PlayerCollisionResponder.BodyPart.Body, null);

                        disable = true;
                    }
                }
				
			}
		}
	
	}

	void Init()
	{
		// Init needs the crowd handler cached in Start, which Unity runs before the first Update.
		gapId = cHandler.GetSpawnedGaps();
		cHandler.SpawnGap(gapId,7.5f);
		SetTargets(gapId);
		spawned = true;
		disable = false;
		triggeredCollider = false;
		// This takes the crowd item at index 2, whose transform bounds the stretch in Update.
		last = sController.GetLastItemPosition(ScrollItemType.Crowd, 2);
		lastFound = (last.transform != null);

        GameController.Instance.ScrollController.GetLightHandler().MoveSpotlightsToFront();
    }

    void OnDisable()
    {
        // disable is set to true so no collider checks run while the gap is inactive.
        spawned = false;
        disable = true;
        if (gapId != -1 && GameController.Instance != null)
        {
            GameController.Instance.ScrollController.RemoveAndJoinScrollItem(ScrollItemType.Crowd,
                                                    GameController.Instance.ScrollController.GameObjectToScrollItem(ScrollItemType.Crowd, firstRow));

            GameController.Instance.ScrollController.RemoveAndJoinScrollItem(ScrollItemType.Crowd,
                                                                GameController.Instance.ScrollController.GameObjectToScrollItem(ScrollItemType.Crowd, middleRow));

            GameController.Instance.ScrollController.RemoveAndJoinScrollItem(ScrollItemType.Crowd,
                                                                GameController.Instance.ScrollController.GameObjectToScrollItem(ScrollItemType.Crowd, lastRow));
            
            if (heightCollider != null)
                heightCollider.SetColliderActive(true);
        }
        gapId = -1;

        // A miss is reported only during play, when the player is already past the gap's x.
        if (GameController.Instance != null && GameController.Instance.GetGameStarted() && player.transform.position.x > transform.position.x 
            && GameController.Instance.State() == GameController.GameState.Game)
        {
            MissionController.instance.SendInfo(new MissionInfo.MissionMissInfo(MissionInfo.MissionMissInfo.Target.Gap, new object[0]));
        }
    }

	public void SetTargets(int id)
	{
		// The rows must exist as active objects named "Gap <id> 0/1/2". GameObject.Find returns
		// null otherwise, and the next line throws.
		firstRow = GameObject.Find("Gap " + id + " " + 0);
		middleRow = GameObject.Find("Gap " + id + " " + 1);
		lastRow = GameObject.Find("Gap " + id + " " + 2);
	
		transform.position = new Vector3(firstRow.transform.position.x, transform.position.y, firstRow.transform.position.z);
		gapId = id;
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		if (col != null && col.CompareTag("Shockwave"))
		{
			// A shockwave removes the whole gap through the asset loader.
			AssetLoaderSDL.Instance.RemoveAsset(this.gameObject, true);
		}		
	}
}
