/*
 * Base class for SWF tag records; it only stores the tag type code that DisplayListTag and
 * DisplayObjectTag branch on.
 */
using UnityEngine;

[System.Serializable]
public class SWFTag {
	public enum TagCode {
		Unknown = -1,
		DefineShape = 2,
		DefineShape2 = 22,
		PlaceObject2 = 26,
		RemoveObject2 = 28,
		DefineShape3 = 32,
		DefineShape4 = 83,
		DefineSprite = 39,
		DefineBitsLossless = 20,
		DefineBitsLossless2 = 36,
	}
	
	public TagCode tagCode;
	
	protected SWFTag(TagCode tagCode) {
		this.tagCode = tagCode;
	}
}
