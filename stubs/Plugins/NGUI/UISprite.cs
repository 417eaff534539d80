// Stand-in for the NGUI plug-in (2.x): UISprite, a widget showing one sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	[SerializeField] string mSpriteName;
	[SerializeField] Type mType = Type.Simple;

	public virtual Type type { get { return mType; } set { mType = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}
