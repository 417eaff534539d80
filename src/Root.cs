using UnityEngine;

/// <summary>
/// The top sprite of a display tree in a scene. Sorting orders the tree's draw order every frame;
/// with Pooling, destroyed objects of the tree go back to the SWF pool; Alphablending draws the
/// tree's shapes with their alpha.
/// </summary>
public class Root : Sprite {
	public bool Sorting = false;
	public bool Pooling = false;
	public bool Alphablending = false;

	private void LateUpdate() {
		if (Sorting) {
			int index = 0;
			SetPriority(ref index);
		}
	}
}
