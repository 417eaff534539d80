using UnityEngine;

/// <summary>
/// A drawn piece of an SWF: its outline is its DisplayObjectTag's bounds and its picture is the
/// atlas sprite named like the tag.
/// </summary>
public class Shape : DisplayObject {
	public DisplayObjectTag objectTag;
	public UIAtlas atlas;

	/// <summary>
	/// Whether the picture is drawn mirrored, as the scales above it turn it.
	/// </summary>
	public bool Flipped { get; private set; }

	public Rect Bounds {
		get { return (objectTag != null) ? objectTag.bounds : new Rect(0, 0, 0, 0); }
	}

	public static Shape Create(DisplayObjectTag tag, UIAtlas atlas) {
		Shape shape = SWFObjectPool.GetShape();
		if (shape == null) {
			shape = new GameObject("Shape").AddComponent<Shape>();
		}
		shape.name = tag.objectId;
		shape.objectTag = tag;
		shape.atlas = atlas;
		return shape;
	}

	public void Flip() {
		Flipped = transform.lossyScale.x < 0;
	}

	internal override void ToPool() {
		SWFObjectPool.SetShape(this);
	}

	public override void Clear() {
		base.Clear();
		objectTag = null;
		atlas = null;
		Flipped = false;
	}
}
