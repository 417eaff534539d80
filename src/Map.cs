using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The shop's map on the main screen: the layout (the own shop's or, with isMyShop off, the
/// visited friend's), the bowls set on counter and tables, the door, and the GhostManager whose
/// characters walk on it. Each time the layout or the staff change, the characters are set up
/// anew (GhostManager.Map), which tells Main that the shop is ready (OnAIReady).
/// </summary>
public class Map : MapPreview
{
	public GhostManager manager;
	public GameObject ramen;
	public GameObject background;
	public bool isMyShop = true;

	private List<RamenOnMap> ramens_ = new List<RamenOnMap>();

	private class RamenOnMap
	{
		public int x;
		public int y;
		public MapRamen ramen;
	}

	/// <summary>
	/// The door chip; Open and Close show its leaf's open (frame 2) or closed (frame 1) picture.
	/// </summary>
	public class DoorChip
	{
		private MapChip chip_;

		public DoorChip(MapChip chip)
		{
			chip_ = chip;
		}

		public void Open()
		{
			SetFrame(2);
		}

		public void Close()
		{
			SetFrame(1);
		}

		private void SetFrame(int frame)
		{
			Sprite sprite = chip_.Sprite;
			if (sprite == null)
			{
				return;
			}
			foreach (DisplayObject child in sprite.Children)
			{
				Sprite leaf = child as Sprite;
				if (leaf != null)
				{
					leaf.GotoAndStop(frame);
				}
			}
		}
	}

	/// <summary>
	/// The map shown last: the own shop's, or the friend's while visiting.
	/// </summary>
	public static Map Instance { get; private set; }

	private void OnEnable()
	{
		Instance = this;
	}

	/// <summary>
	/// Whether the map is being pressed; taps on the cells and buttons above it wait until then.
	/// </summary>
	public bool tapMap { get; private set; }

	public DoorChip Door { get; private set; }

	public void OnPress(bool isPress)
	{
		tapMap = isPress;
	}

	//------ layout and characters

	/// <summary>
	/// Builds the shop's layout anew and, once it is laid out, its characters.
	/// </summary>
	public void ChangeLayout(OnLoadedDelegate onLoaded)
	{
		OnLoadedDelegate onLayoutLoaded = delegate(bool success, MapPreview map) {
			ResetGhosts();
			if (onLoaded != null)
			{
				onLoaded(success, map);
			}
		};
		if (isMyShop)
		{
			SetLayout(StatusAccessor.Status.MyStatus.ShopStatus.LayoutID, onLayoutLoaded);
		}
		else
		{
			FriendStatus friend = StatusAccessor.Status.FriendStatus;
			BuildMap(friend.ShopTemplateId, friend.LayoutData, onLayoutLoaded);
		}
	}

	/// <summary>
	/// Sets up the characters anew for changed staff; with no layout yet, builds it first.
	/// </summary>
	public void ChangeLabors(OnLoadedDelegate onLoaded)
	{
		if (mapData == null)
		{
			ChangeLayout(onLoaded);
			return;
		}
		ResetGhosts();
		if (onLoaded != null)
		{
			onLoaded(true, this);
		}
	}

	public void ChangeAvatar()
	{
		if (manager != null)
		{
			manager.ChangeChef();
		}
	}

	public void ChangeAllAvatar()
	{
		if (manager != null)
		{
			manager.ChangeAll();
		}
	}

	private void ResetGhosts()
	{
		if (manager != null)
		{
			manager.Destroy();
		}
		ClearRamens();
		if (manager != null)
		{
			manager.Map = this;
		}
	}

	protected override void Clear()
	{
		if (manager != null)
		{
			manager.Destroy();
		}
		ClearRamens();
		Door = null;
		base.Clear();
	}

	public void OnDoorLoaded(MapChip mapChip)
	{
		Door = new DoorChip(mapChip);
	}

	public override void OnEnterFrame(Sprite sprite)
	{
		base.OnEnterFrame(sprite);
		if (IsReady && manager != null && manager.Map == this)
		{
			manager.OnEnterFrame();
		}
	}

	public void OnPushScene()
	{
		if (manager != null)
		{
			manager.OnPause();
		}
	}

	public void OnPopScene()
	{
		if (manager != null)
		{
			manager.OnResume();
		}
	}

	//------ bowls

	/// <summary>
	/// Sets a bowl of ramen on the cell (x, y), in place of one already there. The name and the
	/// table flag that the callers give do not change how the bowl is placed.
	/// </summary>
	public MapRamen AddRamen(int x, int y, SlotItemRamen ramen, string name = "", bool isTable = false)
	{
		RemoveRamen(x, y);
		RamenOnMap entry = new RamenOnMap();
		entry.x = x;
		entry.y = y;
		entry.ramen = new MapRamen(this, x, y, ramen);
		ramens_.Add(entry);
		AddObject(entry.ramen);
		return entry.ramen;
	}

	public void RemoveRamen(int x, int y)
	{
		RamenOnMap entry = ramens_.Find(delegate(RamenOnMap r) {
			return r.x == x && r.y == y;
		});
		if (entry != null)
		{
			ramens_.Remove(entry);
			RemoveObject(entry.ramen);
			entry.ramen.Destroy();
		}
	}

	private void ClearRamens()
	{
		foreach (RamenOnMap entry in ramens_)
		{
			RemoveObject(entry.ramen);
			entry.ramen.Destroy();
		}
		ramens_.Clear();
	}
}
