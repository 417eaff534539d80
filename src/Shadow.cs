/*
 * A pooled shadow sprite that the map sorts like its other objects. Create takes the sprite from
 * the "Shadow" pool or instantiates it, applies the scale and registers the shadow with the map.
 * The X and Y setters move the sprite.
 */
using UnityEngine;

public class Shadow : IMapObject
{
	private bool isReady_ = false;
	private Sprite sprite_;
	private float x_;
	private float y_;

	public Shadow()
	{
	}

	public void Destroy()
	{
		if (sprite_)
		{
			sprite_.Remove(false);
			Reuse.AddObject(sprite_.gameObject);
		}
	}

	public static Shadow Create(Map map, float scale = 1)
	{
		Shadow shadow = new Shadow();
		if (map && map.Root != null)
		{
			GameObject go = Reuse.GetObject("Shadow");
			if (go == null)
			{
				SWFLoader.InstantiateSync(map.Root, map.manager.shadow,
					new OnAssetLoadedDelegate(shadow.OnLoaded));
			}
			else
			{
				// A pooled object is set up through OnLoaded before it is reattached to the map
				// root.
				shadow.OnLoaded(true, go);
				map.Root.AddChild(go.GetComponent<Sprite>());
			}

			shadow.sprite_.ScaleX = scale;
			shadow.sprite_.ScaleY = scale;

			map.AddObject(shadow);
		}
		return shadow;
	}

	public void OnLoaded(bool isSuccess, UnityEngine.Object obj)
	{
		if (isSuccess)
		{
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.name = "Shadow";
				Sprite s = go.GetComponent<Sprite>();

				sprite_ = s;
				isReady_ = true;
			}
		}
	}

	public float X { get {return x_;} set {
			x_ = value;
			if (sprite_ != null) sprite_.X = x_;
		} }

	public float Y { get {return y_;} set {
			y_ = value;
			// The sprite is offset from the stored Y by 15 times its vertical scale, for example
			// 7.5 at a scale of 0.5.
			if (sprite_ != null) sprite_.Y = y_ + 15 * sprite_.ScaleY;
		} }

	public bool IsReady { get {return isReady_;} }

	public Sprite Sprite { get {return sprite_;} }

	public float Priority {
		// Priority ignores position, so every shadow sorts at 1, ahead of chips on any cell where
		// x + y is 2 or more.
		get {return 1;}
	}
}
