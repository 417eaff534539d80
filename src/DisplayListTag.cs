/*
 * Holds one display-list record of an SWF timeline and applies it to a Sprite: PlaceObject2 adds,
 * updates or replaces the child at a depth, and RemoveObject2 removes it.
 */
using UnityEngine;

[System.Serializable]

public class DisplayListTag : SWFTag {
	public int depth = 0;
	public bool hasCharacter = false;
	public bool isMove = false;
	public bool hasMatrix = false;
	public bool hasName = false;
	
	public string objectId = string.Empty;
	public float x = 0;
	public float y = 0;
	public float rotation = 0;
	public float scaleX = 0;
	public float scaleY = 0;
	public string name = string.Empty;
	
	private DisplayListTag(TagCode tagCode, int depth) : base(tagCode) {
		this.depth = depth;
		hasCharacter = false;
		isMove = false;
		hasMatrix = false;
		hasName = false;
		
		objectId = string.Empty;
		x = 0;
		y = 0;
		rotation = 0;
		scaleX = 0;
		scaleY = 0;
		name = string.Empty;
	}

	public override string ToString () {
		return string.Format("depth:{0}, hasCharacter:{1}, isMove:{2}, hasMatrix:{3}, hasName:{4}, objectId:{5}, x:{6}, y:{7}, rotation:{8}, scaleX:{9}, scaleY:{10}, name:{11}",
		                     depth, hasCharacter, isMove, hasMatrix, hasName, objectId, x, y, rotation, scaleX, scaleY, name);
	}
	
	public void Execute(Sprite target) {
		if(tagCode == TagCode.PlaceObject2) {
			DisplayObject displayObject = null;
			
			bool hasAlpha = false;
			float alpha = 1.0f;
			displayObject = null;
			
			// When the high half of depth is set it packs two values: the low 16 bits are the
			// child index and the high 16 bits are alpha times 10000, e.g. 0x13880003 gives index
			// 3 and alpha 5000 / 10000 = 0.5.
			int index = depth;
			hasAlpha = ((depth & 0xFFFF0000) != 0);
			if(hasAlpha) {
				index = depth & 0x0000FFFF;
				alpha = ((depth >> 16) & 0x0000FFFF) / 10000.0f;
			}
			// A character alone places a new object, a move alone updates the existing child, and
			// both together replace it; with neither set nothing is applied.
			if(hasCharacter && !isMove) {
				displayObject = target.GetDisplayObject(objectId, index);
			}else if(!hasCharacter && isMove) {
				displayObject  = target.FindChildAt(index);
			}else if(hasCharacter && isMove) {
				// A replace keeps the old child's transform when the record has no matrix of its
				// own, and its alpha when the record has no alpha, so swapping the character does
				// not make it jump.
				DisplayObject srcDisplayObject = target.FindChildAt(index);

				if(srcDisplayObject != null) {
					float tmpX = srcDisplayObject.X;
					float tmpY = srcDisplayObject.Y;
					float tmpZ = srcDisplayObject.Z;
					float tmpScaleX = srcDisplayObject.ScaleX;
					float tmpScaleY = srcDisplayObject.ScaleY;
					float tmpRotation = srcDisplayObject.Rotation;
					
					if(!hasAlpha) {
						alpha = srcDisplayObject.Alpha;
						hasAlpha = true;
					}
					displayObject = target.GetDisplayObject(objectId, index);
					
					if(!hasMatrix) {
						displayObject.X = tmpX;
						displayObject.Y = tmpY;
						displayObject.Z = tmpZ;
						displayObject.ScaleX = tmpScaleX;
						displayObject.ScaleY = tmpScaleY;
						displayObject.Rotation = tmpRotation;
					}
				}else {
					// With no child at that index nothing is replaced, and the log call is wrapped
					// so a failure while building its message cannot stop playback.
					try {
						NetLog.Log.d(target.root.gameObject.name + " " + index);
					}catch {
					}
				}
			}
			
			if(displayObject != null) {
				if(hasMatrix) {
					displayObject.X = x;
					// Y and rotation are negated to turn SWF's downward y axis into Unity's upward
					// one, and Z is reset to 0 whenever a matrix is given.
					displayObject.Y = -y;
					displayObject.Z = 0;
					displayObject.Rotation = -rotation;
					displayObject.ScaleX = scaleX;
					displayObject.ScaleY = scaleY;
				}
				if(hasName) {
					displayObject.name = name;
				}
				if(hasAlpha) {
					displayObject.Alpha = alpha;
				}
			}
		}else if(tagCode == TagCode.RemoveObject2) {
			// Removal uses the raw depth field, without splitting off alpha bits.
			target.RemoveChildAt(depth, true, true);
		}
	}
}
