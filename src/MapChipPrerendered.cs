/*
 * A chip that covers the whole layout from cell (0,0) and is built from the layout id instead of a
 * cell code. It first shows a container sprite holding one floor placeholder per grid cell, and it
 * sorts far behind ordinary chips.
 */
using UnityEngine;

public class MapChipPrerendered : MapChip
{
	public float Width { get; private set; }
	public float Height { get; private set; }
	public float OffsetX { get; private set; }
	public float OffsetY { get; private set; }

	public MapChipPrerendered(MapPreview map, int x, int y, int layer, string str, int width, int height)
		: base(map, x, y, layer, str)
	{
		// Keeps all five characters as the id and forces direction "0", which SetDirection shows
		// as frame 1.
		id_ = str.Substring(0, 5);
		direction_ = "0";
		ZIndexOffset = -10000;

		this.dummy_ = Sprite.Create(map.Root, string.Empty);
		if (this.dummy_ != null)
		{
			for (int y1 = 0; y1 < height; ++y1)
			{
				for (int x1 = 0; x1 < width; ++x1)
				{
					SWFLoader.LoadFromResouceSync(this.dummy_, "MapChips/F999", delegate(bool success, UnityEngine.Object obj)
						{
							var go = obj as GameObject;
							if (go == null) return;
							var vec = MapPreview.Grid2Position(x1, y1, 0);
							var f = go.GetComponent<Sprite>();
							f.X = vec.x - 40;
							f.Y = vec.y + 40;
						});
				}
			}
		}

		map_.AddObject(this);
	}
}
