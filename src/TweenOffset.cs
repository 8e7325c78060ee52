/*
 * Moves a widget's anchored rectangle by shifting all four relative anchor values by one offset,
 * so its relative size is kept. Awake stores the starting relative values. The offset property
 * reads and writes displacement against those values. OnUpdate blends from and to into it on each
 * tween step, and Begin starts a tween from the current displacement. Without a UIWidget, offset
 * reads as zero and writes are ignored.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Offset")]
public class TweenOffset : UITweener
{
	public Vector2 from;

	public Vector2 to;
	
	Transform mTrans;
	UIRect AnchorRect;
	/// <summary>
	/// Relative anchor values captured in Awake; every offset is measured from these, not from the
	/// live anchors.
	/// </summary>
	AnchorValues myAnchorValues;

    struct AnchorValues
    {
        public float leftAnchorVal;
        public float rightAnchorVal;
        public float topAnchorVal;
        public float bottomAnchorVal;
    }

    public Vector2 offset
    {
        get
        {
            if (AnchorRect != null)
            {
                // Only left and top are read, because the setter always moves right with left and
                // bottom with top by the same amount.
                return new Vector2(AnchorRect.leftAnchor.relative - myAnchorValues.leftAnchorVal, AnchorRect.topAnchor.relative - myAnchorValues.topAnchorVal);
            }
            return Vector2.zero;
        }
        set
        {
            if (AnchorRect != null)
            {
                // For example, an offset of (0.1, 0) adds 0.1 to both left and right, so their
                // difference, the relative width, is unchanged.
                AnchorRect.leftAnchor.relative = myAnchorValues.leftAnchorVal + value.x;
                AnchorRect.rightAnchor.relative = myAnchorValues.rightAnchorVal + value.x;
                AnchorRect.topAnchor.relative = myAnchorValues.topAnchorVal + value.y;
                AnchorRect.bottomAnchor.relative = myAnchorValues.bottomAnchorVal + value.y;
            }
        }
    }

    void Awake()
    {
        AnchorRect = GetComponent<UIWidget>();
        if (AnchorRect == null)
        {
            return;
        }
            
        myAnchorValues.leftAnchorVal = AnchorRect.leftAnchor.relative;
        myAnchorValues.rightAnchorVal = AnchorRect.rightAnchor.relative;
        myAnchorValues.topAnchorVal = AnchorRect.topAnchor.relative;
        myAnchorValues.bottomAnchorVal = AnchorRect.bottomAnchor.relative; 
    }

	/// <summary>
	/// Tween the value.
	/// </summary>

	protected override void OnUpdate (float factor, bool isFinished) { offset = from * (1f - factor) + to * factor; }

	/// <summary>
	/// Start the tweening process.
	/// </summary>
	/// <param name="go">Game object.</param>
	/// <param name="duration">Duration in seconds</param>
	/// <param name="offset">Target's offset</param>
	/// <returns>Instance of the newly active tween component.</returns>

	static public TweenOffset Begin (GameObject go, float duration, Vector2 offset)
	{
		TweenOffset comp = UITweener.Begin<TweenOffset>(go, duration);			
		// Starting from the current displacement lets a new tween continue from wherever a
		// previous one left the anchors.
		comp.from = comp.offset;
		comp.to = offset;
        
		// A zero or negative duration applies the target offset at once and disables the component
		// so no further updates run.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
