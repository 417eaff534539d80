using System;
using UnityEngine;

/// <summary>
/// Tiled sprite is similar to Sliced Sprite, but the results are different -- it's tiled, and doesn't support
/// stretching. On the plus side, it can use Tiled fill type.
/// </summary>

[ExecuteInEditMode]
public class UITiledSprite : UISlicedSprite
{
	/// <summary>
	/// Fixed to Tiled so this sprite always reports Tiled, whatever the base class returns.
	/// </summary>
	override public UISprite.Type type { get { return UISprite.Type.Tiled; } }
}
