// Stand-in for the NGUI plug-in (2.x): UITexture, a widget showing a whole texture.
using UnityEngine;

public class UITexture : UIWidget
{
	Texture mTexture;

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : base.mainTexture; }
		set { mTexture = value; }
	}

	/// <summary>
	/// The widget takes its texture's size in pixels.
	/// </summary>
	public override void MakePixelPerfect()
	{
		Texture tex = mainTexture;
		if (tex != null)
		{
			cachedTransform.localScale = new Vector3(tex.width, tex.height, 1f);
		}
		base.MakePixelPerfect();
	}
}
