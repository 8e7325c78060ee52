// Replacement for the NGUI kit's widgets and panels: anchors, colour, alpha, text and sprites are held for the
// game to set and read; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
		public int absolute_wrapper;
		public int absolute_secondary;

		public AnchorPoint () { }
		public AnchorPoint (float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint ();
	public AnchorPoint rightAnchor = new AnchorPoint (1f);
	public AnchorPoint bottomAnchor = new AnchorPoint ();
	public AnchorPoint topAnchor = new AnchorPoint (1f);

	public abstract float alpha { get; set; }

	/// <summary>The rect of the nearest parent that has one.</summary>
	public UIRect parent {
		get {
			for (Transform t = transform.parent; t != null; t = t.parent) {
				UIRect rect = t.GetComponent<UIRect> ();
				if (rect != null)
					return rect;
			}
			return null;
		}
	}

	/// <summary>Anchors are held, not computed, so there is nothing to update.</summary>
	public void Update () { }
}

public class UIWidget : UIRect
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }
	public int width { get { return mWidth; } set { mWidth = value; } }
	public int height { get { return mHeight; } set { mHeight = value; } }
	public Vector2 localSize { get { return new Vector2 (mWidth, mHeight); } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
}

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, OutlineFat, OutlineShadow }

	[SerializeField] string mText = "";
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] int mFontSize = 16;
	[SerializeField] int mSpacingY;
	[SerializeField] UIFont mFont;

	public UIFont bitmapFont { get { return mFont; } set { mFont = value; } }
	public string text { get { return mText; } set { mText = value ?? ""; } }
	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }
	public int spacingY { get { return mSpacingY; } set { mSpacingY = value; } }
}

public class UISprite : UIWidget
{
	[SerializeField] string mSpriteName;
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UI2DSprite : UIWidget
{
	[SerializeField] Sprite mSprite;
	public Sprite sprite2D { get { return mSprite; } set { mSprite = value; } }
}

/// <summary>A panel's alpha, and its clip region (centre and size) with the offset that scrolling adds.</summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	public Vector4 baseClipRegion;
	public Vector2 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01 (value); } }
}

public class UIFont : MonoBehaviour
{
	[SerializeField] UIFont mReplacement;
	[SerializeField] Font mDynamicFont;

	public UIFont replacement { get { return mReplacement; } set { mReplacement = value; } }
	public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }
}
