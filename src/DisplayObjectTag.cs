/*
 * Describes a defined SWF character by tag code, id, bounds and its own Timeline; the is*
 * properties group tag codes so callers can tell shapes, sprites and lossless bitmaps apart.
 */
using UnityEngine;

[System.Serializable]
public class DisplayObjectTag : SWFTag {
	public string objectId = string.Empty;
	public Timeline tags;
	public Rect bounds;
	
	private DisplayObjectTag(TagCode tagCode, string objectId) : base(tagCode) {
		this.objectId = objectId;
	}
	
	/// <summary>
	/// Each read builds a new tag with an empty objectId, not a shared instance.
	/// </summary>
	public static DisplayObjectTag Sprite {
		get {
			return new DisplayObjectTag(TagCode.DefineSprite, string.Empty);
		}
	}
	
	public static DisplayObjectTag Shape {
		get {
			return new DisplayObjectTag(TagCode.DefineShape, string.Empty);
		}
	}
	
	public bool isShape {
		get {
			return tagCode == TagCode.DefineShape
				|| tagCode == TagCode.DefineShape2
				|| tagCode == TagCode.DefineShape3
				|| tagCode == TagCode.DefineShape4;
		}
	}

	public bool isSprite {
		get {
			return tagCode == TagCode.DefineSprite;
		}
	}
	
	public bool isBitsLossLess {
		get {
			return tagCode == TagCode.DefineBitsLossless || tagCode == TagCode.DefineBitsLossless2;
		}
	}
}
