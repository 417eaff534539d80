/*
 * Places a list button under a parent, sets its sprite, sends the same function name into both
 * click components, and shows a badge count. Initialize does all setup in one pass and ends by
 * calling RedrawBadge, which caches the child Badge lookup so later count updates can reuse it.
 */
using UnityEngine;

public class OtherButton : MonoBehaviour {
	/// <summary>
	/// Vertical step between stacked buttons; index 2 puts the button at local y -220.
	/// </summary>
	private const int BUTTON_OFFSET_Y = -110;

	/// <summary>
	/// Found on the first RedrawBadge call and kept, so later redraws skip the recursive search.
	/// </summary>
	Badge badge = null;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}

	public void Initialize(Transform iParent, int iButtonIndex, string iButtonType, string iFunctionName, GameObject iTarget, int iBadgeCount = 0) {
		GameObject button = SGUtils.FindRecursive(this.gameObject, "Button");
		this.gameObject.transform.parent = iParent;
		this.gameObject.transform.localScale = Vector3.one;
		button.GetComponent<UISprite>().spriteName = iButtonType;
		button.GetComponent<UISprite>().MakePixelPerfect();
		this.gameObject.GetComponent<SGButton>().functionName = iFunctionName;
		this.gameObject.GetComponent<SGButton>().target = iTarget;
		this.gameObject.GetComponent<UIButtonMessage>().functionName = iFunctionName;
		// The UIButtonMessage sends to this object itself, while SGButton is pointed at iTarget.
		this.gameObject.GetComponent<UIButtonMessage>().target = this.gameObject;
		//set local position
		this.gameObject.transform.localPosition = new Vector3(0.0f, (float)iButtonIndex * BUTTON_OFFSET_Y, -0.5f);
		// After MakePixelPerfect, a sprite taller than it is wide is turned 270 degrees around z:
		// a 40x120 sprite is rotated, a 120x40 one is not.
		Vector3 e = button.GetComponent<UISprite>().transform.localScale;
		if (e.y > e.x) {
			this.gameObject.transform.localRotation = Quaternion.Euler(0.0f,0.0f,270.0f);
		}

		// The null check stops repeated Initialize calls from stacking drag components; the drag
		// panel comes from the target's ScrollObjects child.
		if (this.gameObject.GetComponent<UIDragPanelContents>() == null) {
			UIDragPanelContents uidrag = this.gameObject.AddComponent<UIDragPanelContents>();
			uidrag.draggablePanel = SGUtils.FindRecursive(iTarget, "ScrollObjects").GetComponent<UIDraggablePanel>();
		}

		RedrawBadge(iBadgeCount);
	}

	public void RedrawBadge(int iNum) {
		if (this.badge == null) {
			this.badge = SGUtils.FindRecursive(this.gameObject, "Badge").GetComponent<Badge>();
		}
		this.badge.Show(iNum);
	}
}
