// Replacement for the NGUI kit's tweens: UITweener runs a factor from 0 to 1 over its duration (Once, Loop or
// PingPong), and each Tween* subclass applies its value. Written from what the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;
	public Style style = Style.Once;
	public float delay = 0f;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	public float amountPerDelta {
		get {
			if (mDuration != duration) {
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs (duration > 0f ? 1f / duration : 1000f) * Mathf.Sign (mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01 (value); } }

	void Start () { Update (); }

	void Update ()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		// Start and delay are timed with Time.time even when ignoreTimeScale is set, so a zero
		// time scale holds the delay here, unlike NGUI, which uses real time.
		float time = Time.time;
		if (!mStarted) {
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
			return;
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop) {
			if (mFactor > 1f)
				mFactor -= Mathf.Floor (mFactor);
		} else if (style == Style.PingPong) {
			if (mFactor > 1f) {
				mFactor = 1f - (mFactor - Mathf.Floor (mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			} else if (mFactor < 0f) {
				mFactor = -mFactor;
				mFactor -= Mathf.Floor (mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f)) {
			mFactor = Mathf.Clamp01 (mFactor);
			Sample (mFactor, true);
			enabled = false;
			if (current == null) {
				current = this;
				EventDelegate.Execute (onFinished);
				current = null;
			}
		} else
			Sample (mFactor, false);
	}

	/// <summary>
	/// The clamped factor goes straight on, so every tween here is linear, while NGUI's also shapes
	/// it by the tween's method and animation curve.
	/// </summary>
	public void Sample (float factor, bool isFinished) { OnUpdate (Mathf.Clamp01 (factor), isFinished); }

	public void PlayForward () { Play (true); }
	public void PlayReverse () { Play (false); }

	public void Play (bool forward)
	{
		mAmountPerDelta = Mathf.Abs (amountPerDelta);
		if (!forward)
			mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update ();
	}

	public void ResetToBeginning ()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample (mFactor, false);
	}

	protected abstract void OnUpdate (float factor, bool isFinished);

	public static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T> ();
		if (comp == null)
			comp = go.AddComponent<T> ();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs (comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate (float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate (float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate (float factor, bool isFinished) { transform.localRotation = Quaternion.Euler (Vector3.Lerp (from, to, factor)); }
}

/// <summary>Colours the widget, else the sprite renderer, else the renderer's material.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white, to = Color.white;

	/// <summary>
	/// A Light on the object is not coloured here, unlike in NGUI.
	/// </summary>
	protected override void OnUpdate (float factor, bool isFinished)
	{
		Color value = Color.Lerp (from, to, factor);
		UIWidget widget = GetComponent<UIWidget> ();
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		if (widget != null)
			widget.color = value;
		else if (sprite != null)
			sprite.color = value;
		else if (renderer != null)
			renderer.material.color = value;
	}
}

/// <summary>Fades the widget or panel, else the sprite renderer.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate (float factor, bool isFinished)
	{
		float value = Mathf.Lerp (from, to, factor);
		UIRect rect = GetComponent<UIRect> ();
		SpriteRenderer sprite = GetComponent<SpriteRenderer> ();
		if (rect != null)
			rect.alpha = value;
		else if (sprite != null)
			sprite.color = new Color (sprite.color.r, sprite.color.g, sprite.color.b, value);
	}
}
