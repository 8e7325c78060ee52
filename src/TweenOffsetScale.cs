/*
 * Grows or shrinks a widget's anchored rectangle symmetrically about its starting anchors by
 * moving opposite edges in opposite directions. Awake stores the starting relative anchor values.
 * The offset property converts between a total size change and half-shifts of each edge. OnUpdate
 * writes the interpolated value each tween step, and Begin starts from the current change. Without
 * a UIWidget, offset reads as zero and writes do nothing.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Offset Scale")]
public class TweenOffsetScale : UITweener
{
	public Vector2 from;

	public Vector2 to;
	
	Transform mTrans;
	UIRect AnchorRect;
	/// <summary>
	/// Baseline relative anchor values from Awake; all size changes are applied to these rather
	/// than accumulated on the live anchors.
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
                // Doubling the left and top displacement undoes the setter's halving, and left is
                // subtracted from the baseline because a positive x moves it down.
                return new Vector2((myAnchorValues.leftAnchorVal - AnchorRect.leftAnchor.relative) * 2f, (AnchorRect.topAnchor.relative - myAnchorValues.topAnchorVal) * 2f);
            }
            return Vector2.zero;
        }
        set
        {
            if (AnchorRect != null)
            {
                // Each axis is split over both edges. An x of 0.2 sets left 0.1 lower and right
                // 0.1 higher, widening the relative span by 0.2. A y of 0.1 raises top 0.05 and
                // lowers bottom 0.05.
                AnchorRect.leftAnchor.relative = myAnchorValues.leftAnchorVal - value.x * 0.5f;
                AnchorRect.rightAnchor.relative = myAnchorValues.rightAnchorVal + value.x * 0.5f;
                AnchorRect.topAnchor.relative = myAnchorValues.topAnchorVal + value.y * 0.5f;
                AnchorRect.bottomAnchor.relative = myAnchorValues.bottomAnchorVal - value.y * 0.5f;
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

	static public TweenOffsetScale Begin (GameObject go, float duration, Vector2 offset)
	{
		TweenOffsetScale comp = UITweener.Begin<TweenOffsetScale>(go, duration);			
		// Reading the current change first means the tween resizes from the present state instead
		// of the baseline.
		comp.from = comp.offset;
		comp.to = offset;
        
		// With no positive duration, the final size is sampled immediately and the component is
		// disabled.
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
