/*
 * Stores an SWF movie's frames as lists of display-list tags plus frame labels and replays them
 * onto a Sprite. Execute(target) sets up frame 0; Execute(target, src, dest) steps forward by
 * running later frames, or back by undoing frames with Reverse and then reapplying moves with
 * Move.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]

public class Timeline {
	[System.Serializable]
	public class Label {
		public string label = null;
		public int index = 0;
	}
	
	[System.Serializable]
	public class DisplayListTags {
		public List<DisplayListTag> tags;
		
		private DisplayListTags() {
			tags = new List<DisplayListTag>();
		}
		
		public void Execute(Sprite target) {
			for(int i = 0, imax = tags.Count; i < imax; ++i) {
				tags[i].Execute(target);
			}
		}
	}
	
	public int totalFrames = 0;
	public List<DisplayListTags> displayListTags;
	public List<Label> labels;
	
	private Timeline() {
		displayListTags = new List<DisplayListTags>();
		labels = new List<Label>();
	}
	
	/// <summary>
	/// The first matching label wins; -1 means the label does not exist.
	/// </summary>
	public int GetIndex(string label) {
		foreach(Label currentLabel in labels) {
			if(currentLabel.label == label) {
				return currentLabel.index;
			}
		}
		return  -1;
	}
	
	public List<Label> Labels {
		get {
			return labels;
		}
	}

	public void Execute(Sprite target) {
		if(displayListTags != null && displayListTags.Count > 0) {
			displayListTags[0].Execute(target);
		}
	}

	/// <summary>
	/// For src 2 and dest 5 frames 3, 4 and 5 run; for src 5 and dest 2 frames 5, 4 and 3 are
	/// undone, then Move(target, 2) restores move data; equal values do nothing.
	/// </summary>
	public void Execute(Sprite target, int src, int dest) {
		if(dest > src) {
			do {
				++src;
				if(src < displayListTags.Count) {
					displayListTags[src].Execute(target);
				}
			}while(dest > src);
		}else if(dest < src) {
			do {
				Reverse(target, src--);
			}while(dest < src);
			
			Move(target, dest);
		}
	}

	public void Reverse(Sprite target, int index) {
		if(index < 0 || index >= displayListTags.Count) {
			return;
		}
		List<DisplayListTag> tags = displayListTags[index].tags;

		// Tags are undone last to first: a new placement is removed, and a replace or a removal is
		// undone by rerunning the latest earlier placement with a character at that depth; a pure
		// move is left for Move.
		for(int j = tags.Count - 1; j >= 0; --j) {
			DisplayListTag current = tags[j];
			
			if (current.tagCode == SWFTag.TagCode.PlaceObject2) {
				bool hasCharacter = current.hasCharacter;
				bool isMove = current.isMove;
				if(hasCharacter && !isMove) {
					target.RemoveChildAt(current.depth, true, true);
				}else if(hasCharacter) {
					if (isMove) {
						current = FindAddOrReplaceTag(index-1, current.depth);
						if(current != null) {
							current.Execute(target);
						}
					}
				}
			}else if(current.tagCode == SWFTag.TagCode.RemoveObject2) {
				current = FindAddOrReplaceTag(index-1, current.depth);
				if(current != null) {
					current.Execute(target);
				}
			}
		}
	}
	
	public void Move(Sprite target, int index) {
		for(int i = 0, imax = target.NumChildren; i < imax; ++i) {
			DisplayObject child = target.GetChildAt(i);
			if(child != null) {
				DisplayListTag item = FindMoveTag(index, child.depth);
				if (item != null) {
					item.Execute(target);
				}
			}
		}
	}
	
	private DisplayListTag FindAddOrReplaceTag(int index, int depth) {
		// Search runs from frame index back to 0, last tag first, so the most recent placement
		// wins; an index of -1 finds nothing.
		for(int i = index; i >= 0; --i) {
			List<DisplayListTag> tags = displayListTags[i].tags;
			for (int j = tags.Count - 1; j >= 0; --j) {
				DisplayListTag tag = tags[j];
				if (tag.tagCode == SWFTag.TagCode.PlaceObject2) {
					if (tag.depth == depth && tag.hasCharacter) {
						return tag;
					}
				}
			}
		}
		return null;
	}
	
	private DisplayListTag FindMoveTag(int index, int depth) {
		for(int i = index; i >= 0; --i) {
			List<DisplayListTag> tags = displayListTags[i].tags;
			for (int j = tags.Count - 1; j >= 0; --j) {
				DisplayListTag tag = tags[j];
				if (tag.tagCode == SWFTag.TagCode.PlaceObject2) {
					// Only the newest placement at the depth counts, so an older move behind a
					// fresh non-move placement is never reapplied.
					if (tag.depth == depth) {
						if (tag.isMove) {
							return tag;
						}else {
							return null;
						}
					}
				}
			}
		}
		return null;
	}
}
