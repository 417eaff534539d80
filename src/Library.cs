using System.Collections.Generic;

/// <summary>
/// The characters of an SWF (its sprites and shapes) by object id; a Sprite's timeline places them.
/// </summary>
[System.Serializable]
public class Library {
	public List<DisplayObjectTag> tags = new List<DisplayObjectTag>();

	public DisplayObjectTag GetTag(string objectId) {
		return tags.Find(delegate(DisplayObjectTag tag) {
			return tag.objectId == objectId;
		});
	}
}
