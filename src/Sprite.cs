/*
 * Plays a clip from a display list: child display objects are the Unity children of this object,
 * ordered by their depth field, and frames are applied by handing the timeline the old and new
 * zero-based frame indexes. GetDisplayObject builds children from library tags and gives new child
 * sprites this sprite's library and atlas. Each Update steps the frame while playing, then calls
 * OnEnterFrame. Sprites come from and return to SWFObjectPool, so Clear must restore the state a
 * new sprite starts with.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A movie clip of the SWF display list: children by depth, and frames that its timeline builds
/// from the characters of its library. A sprite plays from its first frame unless stopped; each
/// player frame it steps once and then calls OnEnterFrame. Frames count from 1; labels name the
/// timeline's frame indexes.
/// </summary>
public class Sprite : DisplayObject {
	public delegate void OnEnterFrameCallback(Sprite sprite);
	public delegate void OnClickCallback(bool isPress, Sprite sprite);

	public Library library;
	public Timeline timeline;
	public UIAtlas atlas;

	public OnEnterFrameCallback OnEnterFrame;
	public OnClickCallback OnClick;

	/// <summary>
	/// 0 means no frame has been applied yet; Build goes to frame 1 only in that state, and Clear
	/// puts it back.
	/// </summary>
	private int currentFrame_ = 0;
	private bool isPlaying_ = true;

	public string Url { get; set; }

	public static Sprite Create(Sprite parent, string name) {
		// Example: children at depths 0 and 3 give the new sprite depth 4; with no parent it gets
		// depth 0 and stays unparented.
		return Create(parent, (parent != null) ? parent.GetNextHighestDepth() : 0, name);
	}

	public static Sprite Create(Sprite parent, int depth, string name) {
		Sprite sprite = SWFObjectPool.GetSprite();
		if (sprite == null) {
			sprite = new GameObject("Sprite").AddComponent<Sprite>();
		}
		// A pooled sprite may still sit under its last parent, so it is detached before it is
		// placed again.
		sprite.transform.SetParent(null, false);
		if (!string.IsNullOrEmpty(name)) {
			sprite.name = name;
		}
		if (parent != null) {
			sprite.library = parent.library;
			sprite.atlas = parent.atlas;
			parent.AddChildAt(depth, sprite);
		}
		return sprite;
	}

	private void Awake() {
		// Build acts only once a timeline is set, so a sprite made with no timeline is built later
		// by GetDisplayObject.
		if (NumChildren == 0) {
			Build();
		}
	}

	private void Update() {
		if (isPlaying_ && TotalFrames > 1) {
			// With 3 frames the playhead runs 1, 2, 3, 1, and so on; OnEnterFrame still fires
			// while stopped.
			GotoFrame((currentFrame_ >= TotalFrames) ? 1 : currentFrame_ + 1);
		}
		if (OnEnterFrame != null) {
			OnEnterFrame(this);
		}
	}

	/// <summary>
	/// NGUI's press on the sprite's collider.
	/// </summary>
	private void OnPress(bool isPress) {
		if (OnClick != null) {
			OnClick(isPress, this);
		}
	}

	private void Build() {
		if (timeline != null && currentFrame_ == 0) {
			GotoFrame(1);
		}
	}

	//------ frames

	public int CurrentFrame {
		// Reports 1 before any frame has been applied.
		get { return Mathf.Max(currentFrame_, 1); }
	}

	public int TotalFrames {
		get { return (timeline != null) ? Mathf.Max(timeline.totalFrames, 1) : 1; }
	}

	public string CurrentLabel {
		get {
			if (timeline == null) {
				return null;
			}
			Timeline.Label current = null;
			foreach (Timeline.Label label in timeline.Labels) {
				// Label indexes are zero-based, so at frame 3 labels at indexes 0 to 2 qualify;
				// the highest wins, and a later label in the list wins a tie.
				if (label.index < CurrentFrame && (current == null || label.index >= current.index)) {
					current = label;
				}
			}
			return (current != null) ? current.label : null;
		}
	}

	public bool HasLabel(string label) {
		return timeline != null && timeline.GetIndex(label) >= 0;
	}

	private void GotoFrame(int frame) {
		// Out-of-range frames clamp: 0 becomes 1, and 9 of 5 frames becomes 5. On the first call
		// the timeline gets -1 as the old index.
		frame = Mathf.Clamp(frame, 1, TotalFrames);
		if (timeline != null && frame != currentFrame_) {
			timeline.Execute(this, currentFrame_ - 1, frame - 1);
		}
		currentFrame_ = frame;
	}

	private void GotoLabel(string label) {
		int index = (timeline != null) ? timeline.GetIndex(label) : -1;
		if (index >= 0) {
			// With an unknown label the frame stays, but GotoAndStop and GotoAndPlay still change
			// the playing state.
			GotoFrame(index + 1);
		}
	}

	public void GotoAndStop(int frame) {
		isPlaying_ = false;
		GotoFrame(frame);
	}

	public void GotoAndStop(string label) {
		isPlaying_ = false;
		GotoLabel(label);
	}

	public void GotoAndPlay(int frame) {
		isPlaying_ = true;
		GotoFrame(frame);
	}

	public void GotoAndPlay(string label) {
		isPlaying_ = true;
		GotoLabel(label);
	}

	public void Play() {
		isPlaying_ = true;
	}

	public void Stop() {
		isPlaying_ = false;
	}

	//------ children

	/// <summary>
	/// The display objects below this sprite, by depth.
	/// </summary>
	public List<DisplayObject> Children {
		get {
			List<DisplayObject> children = new List<DisplayObject>();
			for (int i = 0, n = transform.childCount; i < n; i++) {
				DisplayObject child = transform.GetChild(i).GetComponent<DisplayObject>();
				if (child != null) {
					children.Add(child);
				}
			}
			// The list is rebuilt on each read, so every child query rescans the transform.
			// OrderBy is stable, so equal depths keep transform order.
			return children.OrderBy(child => child.depth).ToList();
		}
	}

	public int NumChildren {
		get { return Children.Count; }
	}

	public DisplayObject GetChildAt(int index) {
		List<DisplayObject> children = Children;
		return (index >= 0 && index < children.Count) ? children[index] : null;
	}

	public DisplayObject FindChildAt(int depth) {
		return Children.Find(child => child.depth == depth);
	}

	public DisplayObject FindChildByName(string name) {
		return Children.Find(child => child.name == name);
	}

	public int GetNextHighestDepth() {
		List<DisplayObject> children = Children;
		// The list is sorted by depth, so its last entry holds the highest depth.
		return (children.Count > 0) ? children[children.Count - 1].depth + 1 : 0;
	}

	public void AddChild(DisplayObject child) {
		AddChildAt(GetNextHighestDepth(), child);
	}

	public void AddChildAt(int depth, DisplayObject child) {
		if (child == null) {
			return;
		}
		// An object already at this depth is not removed; both objects then share the depth.
		child.depth = depth;
		child.transform.SetParent(transform, false);
	}

	public void RemoveChild(DisplayObject child, bool isDestroy = true, bool isPooling = true) {
		// A child of another sprite is ignored.
		if (child != null && child.parent == this) {
			child.Remove(isDestroy, isPooling);
		}
	}

	public void RemoveChildAt(int depth, bool isDestroy = true, bool isPooling = true) {
		RemoveChild(FindChildAt(depth), isDestroy, isPooling);
	}

	public void RemoveAllChildren(bool isDestroy = true, bool isPooling = true) {
		// Children returns a new list, so removing children does not disturb this loop.
		foreach (DisplayObject child in Children) {
			child.Remove(isDestroy, isPooling);
		}
	}

	/// <summary>
	/// Places the library's character objectId at depth, in place of what was there; null when the
	/// library has no such character.
	/// </summary>
	public DisplayObject GetDisplayObject(string objectId, int depth) {
		// The depth is emptied first, so it holds only the new object.
		RemoveChildAt(depth, true, true);
		DisplayObjectTag tag = (library != null) ? library.GetTag(objectId) : null;
		if (tag == null) {
			return null;
		}
		if (tag.isSprite) {
			Sprite sprite = Create(this, depth, objectId);
			sprite.timeline = tag.tags;
			sprite.Build();
			return sprite;
		}
		Shape shape = Shape.Create(tag, atlas);
		AddChildAt(depth, shape);
		return shape;
	}

	//------ drawing

	/// <summary>
	/// Lets the shapes below follow a mirroring scale (a negative ScaleX) above them.
	/// </summary>
	public void Flip() {
		foreach (Shape shape in GetComponentsInChildren<Shape>()) {
			shape.Flip();
		}
	}

	internal override void SetPriority(ref int index, int baseIndex) {
		base.SetPriority(ref index, baseIndex);
		List<DisplayObject> children = Children;
		// The running index is shared through the whole subtree; children go from highest depth to
		// lowest, each based on this sprite's ZIndex plus ZIndexOffset.
		for (int i = children.Count - 1; i >= 0; i--) {
			children[i].SetPriority(ref index, ZIndex + ZIndexOffset);
		}
	}

	internal override void ToPool() {
		SWFObjectPool.SetSprite(this);
	}

	public override void Clear() {
		// Children go straight back to the pool without Remove; the fields are then reset so a
		// reused sprite plays from no frame like a new one.
		foreach (DisplayObject child in Children) {
			child.transform.SetParent(null, false);
			child.ToPool();
		}
		base.Clear();
		library = null;
		timeline = null;
		atlas = null;
		OnEnterFrame = null;
		OnClick = null;
		Url = null;
		currentFrame_ = 0;
		isPlaying_ = true;
	}
}
