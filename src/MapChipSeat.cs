/*
 * An extra seat chip that sorts half a step in front of its plain twin; once loaded, it hides
 * every child of its sprite except Sprite children named "f".
 */
using UnityEngine;

public class MapChipSeat : MapChip
{
	public MapChipSeat(MapPreview map, int x, int y, int layer, string str)
		: base(map, x, y, layer, str)
	{
		this.ZIndexOffset = 0.5f;
	}

	public override void DidLoad(bool success, UnityEngine.Object obj)
	{
		base.DidLoad(success, obj);
		if (Sprite == null) return;

		for (int i = 0, max = Sprite.NumChildren; i < max; ++i)
		{
			var d = Sprite.GetChildAt(i);
			if (d is Sprite)
			{
				var s = d as Sprite;
				if (s.name != "f") s.Visible = false;
			}
			else
			{
				d.Visible = false;
			}
		}
	}
}
