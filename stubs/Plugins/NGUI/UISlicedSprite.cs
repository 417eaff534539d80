// Stand-in for the NGUI plug-in (2.x): UISlicedSprite, a nine-sliced sprite.
public class UISlicedSprite : UISprite
{
	public override UISprite.Type type { get { return UISprite.Type.Sliced; } }
}
