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
}
