/*
 * Parses a comma-separated layout into per-cell stacks of 5-character tile codes, creates a chip
 * for each drawable code, and tracks their loading. Parse must run before AttachSprite.
 * AttachSprite either loads a background first (full Map) or starts the chips at once (preview).
 * Each chip reports back through OnMapChipLoaded, which counts completions and records the door
 * and prerendered chips. Destroy and DetachSprite tear the chips down.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapData
{
	public delegate void DelegateOnLoaded(MapChip mapChip);

	private MapPreview map_;

	private List<MapChip> mapChips_;

	public string LayoutId { get; private set; }
	public Vector2 Size { get; private set; }
	public Vector2 Offset { get; private set; }
	public int Width { get; private set; }
	public int Height { get; private set; }
	public string[][][] FloorData { get; private set; }

	private const int BACKGROUND = 3;
	private const int WIDTH = 4;
	private const int HEIGHT = 5;
	private const int WALL = 6;

	public MapData(MapPreview map)
	{
		map_ = map;
		mapChips_ = new List<MapChip>();
	}

	public void Parse(string layoutId, string csv)
	{
		this.LayoutId = layoutId;
		string[] strs = csv.Split(new char[]{ ',' });

		this.Width = int.Parse(strs[WIDTH]);
		this.Height = int.Parse(strs[HEIGHT]);
		this.background_ = strs[BACKGROUND].Substring(0, 4);
		// Cell codes start after six header columns plus Height and Width more. With Width 10 and
		// Height 8 they start at column 24, and cell (x=3, y=2) is column 24 + 10*2 + 3 = 47.
		int offset = 6 + Height + Width;

		this.FloorData = new string[Height][][];
		// The prerendered chip always comes first in the list, and it is built from the layout id
		// rather than from a cell code.
		mapChips_.Add(new MapChipPrerendered(map_, 0, 0, 0, MapChip.TypePrerendered + layoutId, Width, Height));
		for (int y = 0; y < Height; ++y)
		{
			FloorData[y] = new string[Width][];
			for (int x = 0; x < Width; ++x)
			{
				string code = strs[offset + Width * y + x];
				// A cell packs its stack as consecutive 5-character codes, and z, the position in
				// the stack, becomes the chip layer. Empty cells leave FloorData[y][x] null, and
				// characters past the last full group of 5 are dropped.
				int num = code.Length / 5;
				if (num > 0)
				{
					FloorData[y][x] = new string[num];
					for (int z = 0; z < num; ++z)
					{
						string str = code.Substring(z * 5, 5);

						// タイプごとにマップ添付
						var type = str.Substring(0, 1);

						if (type == MapChip.TypeSeat)
						{
							int pos = int.Parse(str.Substring(4, 1));
							mapChips_.Add(new MapChip(map_, x, y, z, str));

							// A seat whose direction digit is 2 or 3 gets a second MapChipSeat on
							// the same cell as well as the plain chip.
							if (pos == 2 || pos == 3)
							{
								mapChips_.Add(new MapChipSeat(map_, x, y, z, str));
							}
						}
						else if (type != MapChip.TypeBackGround && type != MapChip.TypeFloor && type != MapChip.TypeWallObject)
						{
							mapChips_.Add(new MapChip(map_, x, y, z, str));
						}

						FloorData[y][x][z] = str;
					}
				}
			}
		}
	}

	public void Destroy()
	{
		NetLog.Log.d("MapData.Destroy() before : " + (UnityEngine.Profiler.usedHeapSize / (1024 * 1024)) + " / " + SystemInfo.systemMemorySize + " MB");

		if (mapChips_ != null)
		{
			foreach (var mapChip in mapChips_)
			{
				mapChip.DetachSprite();
			}
		}

		mapChips_ = null;
		door_ = null;
		loadedCount_ = 0;

		FloorData = null;
		Height = Width = 0;

		// Unloading after the chips are detached lets Unity free the assets they released; the log
		// lines before and after record heap size in MB.
		Resources.UnloadUnusedAssets();
		NetLog.Log.d("MapData.Destroy() after : " + (UnityEngine.Profiler.usedHeapSize / (1024 * 1024)) + " / " + SystemInfo.systemMemorySize + " MB");
	}

	private MapChip door_;
	private MapChipPrerendered prerendered_;
	private int loadedCount_ = 0;
	private string background_;
	private bool isPreview_;

	public void OnMapChipLoaded(MapChip mapChip)
	{
		// Failures count too, since MapChip.DidLoad reports both outcomes.
		++loadedCount_;

		if (mapChip.Type == MapChip.TypeDoor)
		{
			door_ = mapChip;
			// A ZIndexOffset of 1 pushes the door one sort step in front of chips on its cell.
			door_.ZIndexOffset = 1;
			if (map_ is Map) (map_ as Map).OnDoorLoaded(mapChip);
		}
		else if (mapChip.Type == MapChip.TypePrerendered)
		{
			prerendered_ = mapChip as MapChipPrerendered;
			this.Size = new Vector2(prerendered_.Width, prerendered_.Height);
			this.Offset = new Vector2(prerendered_.OffsetX, prerendered_.OffsetY);
		}

		// Only preview mode finishes here; with a Map background, readiness is signalled from the
		// background load callback instead.
		if (isPreview_ && IsReady)
		{
			map_.OnMapDataReady();
		}
	}

	public void AttachSprite(MapPreview map)
	{
		loadedCount_ = 0;

		if (map_ is Map && (map_ as Map).background != null)
		{
			isPreview_ = false;

			SpriteLoader.LoadSprite((map_ as Map).background, URLs.GetBackgroundUrl(background_),
				(bool success, UnityEngine.Object obj)=>
				{
					if (success)
					{
						GameObject go = obj as GameObject;
						Vector3 oringinalScale = go.transform.localScale;
						go.transform.localScale = new Vector3(oringinalScale.x * 1280 / 1020, oringinalScale.y * 1280 / 1020, 1);
						AttachMapChips(map);
					}
					// Runs even when the background fails, in which case the chips are never
					// attached; on success it runs right after the chip loads are requested, not
					// after they finish.
					map_.OnMapDataReady();
				});
		}
		else
		{
			isPreview_ = true;

			AttachMapChips(map);
		}
	}

	private void AttachMapChips(MapPreview map)
	{
		if (mapChips_ == null) return;

		foreach (var mapChip in mapChips_)
		{
			mapChip.AttachSprite(map.Root, OnMapChipLoaded);
		}
	}

	public void DetachSprite()
	{
		if (mapChips_ == null) return;

		foreach (var mapChip in mapChips_)
		{
			mapChip.DetachSprite();
		}
	}

	public MapChip GetDoor()
	{
		return door_;
	}

	public MapChipPrerendered GetPrerendered()
	{
		return prerendered_;
	}

	public bool IsReady
	{
		get
		{
			if (map_ is Map)
			{
				// True once every chip in the list has reported; an empty list is never ready.
				return mapChips_.Count > 0 && mapChips_.Count == loadedCount_;
			}
			else
			{
				return mapChips_.Count > 0 && mapChips_.Count == loadedCount_;
			}
		}
	}
}
