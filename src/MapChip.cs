/*
 * Represents one 5-character tile code at a grid cell and stack layer, and loads and positions its
 * sprite on a map preview. The constructor may show a placeholder sprite that is loaded
 * synchronously. AttachSprite then requests the real asset. Its DidLoad callback removes the
 * placeholder, places and frames the sprite, registers the chip with the map for depth sorting and
 * reports to the owner's callback. Priority supplies the sort key, and DetachSprite undoes the
 * registration and releases the asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MapChip : IMapObject
{
	public const string TypeBackGround = "H";
	public const string TypeFloor = "F";
	public const string TypeTable = "D";
	public const string TypeSeat = "C";
	public const string TypeFloorObject = "J";
	public const string TypeWall = "W";
	public const string TypeWallObject = "G";
	public const string TypeDoor = "T";
	public const string TypePot = "Z";
	public const string TypeCounter = "B";
	public const string TypePrerendered = "P";

	/// <summary>
	/// These values match the direction digit in the fifth character of the code; SetDirection
	/// turns digit n into frame n+1.
	/// </summary>
	public const int Left = 2;
	public const int Right = 0;
	public const int Up = 3;
	public const int Down = 1;

	/// <summary>
	/// Added into Priority, so a subclass or MapData can push a chip in front of or behind its grid
	/// neighbours.
	/// </summary>
	public float ZIndexOffset { get; set; }

	protected MapPreview map_ = null;
	protected bool isReady_ = false;
	protected string type_ = null;
	protected int x_ = 0;
	protected int y_ = 0;
	protected int layer_ = 0;
	protected string id_ = null;
	protected string direction_ = null;
	protected Sprite sprite_ = null;
	private MapData.DelegateOnLoaded onLoaded_ = null;
	protected Sprite dummy_ = null;

	public MapChip(MapPreview map, int x, int y, int layer, string str)
	{
		DebugUtils.Assert(str.Length == 5, str);

		this.map_ = map;
		this.x_ = x;
		this.y_ = y;
		this.layer_ = layer;
		// With str "C0123", type is "C", id is "C012" (the type letter plus the next three
		// characters) and direction is "3".
		type_ = str.Substring(0, 1);
		id_ = str.Substring(0, 4);
		direction_ = str.Substring(4, 1);

		// Only layer-1 chips that are not prerendered, door or wall-object chips get a
		// placeholder, loaded from a resource path built from the type. Counters and pots share
		// the floor-object placeholder.
		if (this.layer_ == 1 && this.type_ != TypePrerendered && this.type_ != TypeDoor && this.type_ != TypeWallObject)
		{
			var type = this.type_;
			if (type == TypeCounter || type == TypePot) type = TypeFloorObject;

			SWFLoader.LoadFromResouceSync(map.Root, "MapChips/" + type + "999",
				delegate(bool success, UnityEngine.Object obj)
				{
					var go = obj as GameObject;
					if (go == null) return;
					var vec = MapPreview.Grid2Position(this.x_, this.y_, 0);
					this.dummy_ = go.GetComponent<Sprite>();
					// The placeholder is centred horizontally on the cell and raised by its own
					// height, which is the same anchoring DidLoad uses for ordinary chips.
					this.dummy_.X = vec.x - Mathf.Round(this.dummy_.Width * 0.5f);
					this.dummy_.Y = vec.y + Mathf.Round(this.dummy_.Height);
					this.SetDirection(this.dummy_, this.direction_);
					this.map_.AddObject(this);
				});
		}
	}

	public void AttachSprite(Sprite parent, MapData.DelegateOnLoaded onLoaded=null)
	{
		// Floor chips load nothing, and onLoaded is never called for them.
		if (type_ == TypeFloor) return;

		onLoaded_ = onLoaded;
		SWFLoader.LoadSWF(parent, URLs.GetMapChipURL(type_, id_),
			new OnAssetLoadedDelegate(this.DidLoad));
	}

	public void DetachSprite()
	{
		if (map_) map_.RemoveObject(this);

		if (dummy_ != null)
		{
			dummy_.Remove();
		}
		if (sprite_ != null)
		{
			sprite_.Remove();
		}
		// The release is keyed by the same URL that AttachSprite loaded from.
		SWFLoader.ReleaseObject(URLs.GetMapChipURL(type_, id_));
	}

	public virtual void DidLoad(bool success, UnityEngine.Object obj)
	{
		// A failed load still reports to the callback, so the owner's count of loaded chips keeps
		// advancing.
		if (!success)
		{
			if (onLoaded_ != null) onLoaded_(this);
			return;
		}
		var go = obj as GameObject;
		if (go == null) return;

		// The real sprite replaces the placeholder, which is unregistered and removed before the
		// new sprite is registered below.
		if (this.dummy_ != null)
		{
			map_.RemoveObject(this);
			dummy_.Remove();
			dummy_ = null;
		}

		sprite_ = go.GetComponent<Sprite>();
		var vec = MapPreview.Grid2Position(this.x_, this.y_, 0);

		float ox, oy;
		// Floor tiles use a fixed half-unit offset. Doors sit 20 lower than the usual anchor,
		// which is centred horizontally and raised by the sprite's height.
		if (type_ == TypeFloor)
		{
			ox = -40;
			oy = + 40;
		}
		else if (type_ == TypeDoor)
		{
			ox = -Mathf.Round(sprite_.Width * 0.5f);
			oy = Mathf.Round(sprite_.Height) - 20;
		}
		else
		{
			ox = -Mathf.Round(sprite_.Width * 0.5f);
			oy = Mathf.Round(sprite_.Height);
		}
		sprite_.X = vec.x + ox;
		// Each layer above 1 lifts the sprite by 30, so layer 3 adds 60.
		sprite_.Y = vec.y + oy + (layer_ <= 1 ? 0 : 30 * (layer_ - 1));
		sprite_.name = "(" + x_ + "-" + y_ + "-" + layer_ + ") " + id_;

		SetDirection(sprite_, direction_);

		// AddObject ignores repeats and resorts the map immediately.
		map_.AddObject(this);

		isReady_ = true;

		// 親
		if (onLoaded_ != null)
		{
			onLoaded_(this);
		}
	}

	private void SetDirection(Sprite sprite, string dir)
	{
		if (sprite == null) return;

		// Digits outside 0 to 3 leave the sprite on its current frame.
		switch (dir)
		{
		case "0": sprite.GotoAndStop(1); break;
		case "1": sprite.GotoAndStop(2); break;
		case "2": sprite.GotoAndStop(3); break;
		case "3": sprite.GotoAndStop(4); break;
		}
	}

	//------ properties

	public string Type { get {return type_;} }

	public bool IsReady { get {return true;} }

	/// <summary>
	/// Prefers the loaded sprite and falls back to the placeholder while the real asset has not
	/// arrived.
	/// </summary>
	public Sprite Sprite
	{
		get
		{
			if (sprite_ != null) return sprite_;
			if (dummy_ != null) return dummy_;
			return null;
		}
	}

	public int X { get {return x_;} }
	public int Y { get {return y_;} }

	public float Priority
	{
		// x weighs slightly more than y, and each layer above 1 adds 0.01. For x=2, y=1 and layer
		// 3: 2 + 0.002 + 1 + 0.02 = 3.022, before ZIndexOffset is added.
		get {return x_ + 0.001f * x_ + y_ + (layer_ <= 1 ? 0 : (layer_ - 1) * 0.01f) + ZIndexOffset;}
	}

	public int Layer { get {return layer_;} }
	public string Id { get {return id_;} }
	public string Direction { get {return direction_;} }
}
