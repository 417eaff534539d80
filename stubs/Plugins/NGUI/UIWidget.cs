// Stand-in for the NGUI plug-in (2.x): UIWidget, the base of every drawn UI element.
using UnityEngine;

/// <summary>
/// A widget's size is its transform's localScale times relativeSize; pivot tells where the
/// transform's origin sits on it.
/// </summary>
public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;
	[SerializeField] int mDepth = 0;
	Transform mTrans;

	public Color color { get { return mColor; } set { mColor = value; } }

	public float alpha
	{
		get { return mColor.a; }
		set { Color c = mColor; c.a = value; mColor = c; }
	}

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	public int depth { get { return mDepth; } set { mDepth = value; } }

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public virtual Material material { get; set; }

	public virtual Texture mainTexture
	{
		get { return material != null ? material.mainTexture : null; }
		set { }
	}

	/// <summary>
	/// The widget's extent in its own (unscaled) units: 1x1 for sprites and textures.
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Where the widget's top-left corner lies, in units of its size: (0,0) for TopLeft,
	/// (-0.5,0.5) for Center, (-1,1) for BottomRight.
	/// </summary>
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2(-(p % 3) * 0.5f, (p / 3) * 0.5f);
		}
	}

	/// <summary>
	/// The art (atlas sprites, fonts, textures) can't be had, so the widget keeps the size it has.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
	}
}
