/*
 * Spins the object about z. The speed is scaled by 75 divided by the parent's x scale, and the
 * direction flips with ChangeDirection or the counterClock option. For example, a parent scale of
 * 1.5 gives a multiplier of 50, so speed 2 turns it 100 degrees per second. Only counterClock is
 * saved, as the first list entry.
 */
using UnityEngine;
using System.Collections.Generic;
public class Gear : SerializeLevelObject 
{
    [SerializeField]
    bool
        counterClock;


    private float speed;
    private float speedMultiplier;
    int dir;

    void OnEnable()
    {
        // Init is deferred to Update, so each enable re-reads the parent scale and resets the
        // direction to 1.
        init = false;
    }

    private bool init;
    void Init()
    {
        speedMultiplier = 75f/transform.parent.localScale.x;
        dir = 1;
        init = true;
    }


    // Update is called once per frame
    void Update()
    {
        if (!init)
            Init();

        int invert = counterClock ? -dir : dir;
        transform.Rotate(Vector3.forward * invert * this.speed * speedMultiplier * Time.deltaTime);
    }

    public void SetRotationSpeed(float speed)
    {
        this.speed = speed;
    }

    public void ChangeDirection()
    {
        dir *= -1;
    }

    #region implemented abstract members of SerializeLevelObject

    public override void Deserialize(System.Collections.Generic.List<object> objects)
    {
        // The list's first entry must be a bool, or the cast throws.
        counterClock = (bool)objects[0];
    }

    public override System.Collections.Generic.List<object> Serialize()
    {
        List<object> objects = new List<object>();
        objects.Add(counterClock);

        return objects;
    }

    #endregion
}
