/*
 * A ramen bowl placed one layer up on a grid cell. Its sprite comes from the "MapRamen" pool when
 * one is available and is instantiated otherwise. OnLoaded positions it and sets the soup and egg
 * frames, and Destroy returns the sprite to the pool.
 */
using UnityEngine;

public class MapRamen : IMapObject
{
	private Sprite sprite_;

	private int x_;
	private int y_;

	private bool isReady_ = false;

	private SlotItemRamen slotItemRamen_;

	public MapRamen(Map map, int x, int y, SlotItemRamen slotItemRamen)
	{
		this.x_ = x;
		this.y_ = y;
		slotItemRamen_ = slotItemRamen;

		GameObject go = Reuse.GetObject("MapRamen");
		if (go == null)
		{
			// The instantiate path delivers the object through OnLoaded; the pooled path
			// reattaches it to the map root and calls OnLoaded directly.
			SWFLoader.InstantiateSync(map.Root, map.ramen, new OnAssetLoadedDelegate(OnLoaded));
		}
		else
		{
			map.Root.AddChild(go.GetComponent<Sprite>());
			OnLoaded(true, go);
		}
	}

	public void Destroy()
	{
		if (sprite_ != null)
		{
			sprite_.Remove(false);
			Reuse.AddObject(sprite_.gameObject);
		}
	}

	public void OnLoaded(bool success, UnityEngine.Object obj)
	{
		if (success)
		{
			GameObject go = obj as GameObject;
			go.name = "MapRamen";
			sprite_ = go.GetComponent<Sprite>();
			Vector2 vec = MapPreview.Grid2Position(x_ , y_ , 1);
			sprite_.X = vec.x;
			sprite_.Y = vec.y;
			go.transform.localPosition = new Vector3(vec.x, vec.y, go.transform.localPosition.z);

			Sprite soup = sprite_.GetChildAt(0) as Sprite;
			if (soup != null)
			{
				if (slotItemRamen_ != null)
				{
					// The soup frame is the item's sub-category id parsed as an integer; with no
					// item, frame 1 is shown.
					soup.GotoAndStop(int.Parse(slotItemRamen_.SoupSubCategoryId));
				}
				else
				{
					soup.GotoAndStop(1);
				}

				Sprite egg = soup.GetChildAt(0) as Sprite;
				if (egg != null)
				{
					egg.GotoAndStop(1);
				}
			}

			isReady_ = true;
		}
	}

	//--------

	public bool IsReady { get {return isReady_;} }

	public Sprite Sprite { get {return sprite_;} }

	public float Priority {
		// Adding 1 to x + y makes the bowl sort after the chips on its own cell.
		get {return x_ + y_ + 1;}
	}
}
