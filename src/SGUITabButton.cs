/*
 * Makes a sprite button act as a tab in a group formed by its parent transform: clicking it
 * selects it and deselects the other tabs under that parent. Each change of selection swaps the
 * sprite, calls onStateChange and sends functionName to eventReceiver with the new state. During
 * that notification the static current points at the changing button. Before Start runs, Set only
 * records the state and the sprite, without notifying anyone or touching other tabs.
 */
using UnityEngine;

/// <summary>
/// TabButtonは、押されるとそれを表示し、同Groupの他TabButtonを閉じる。
/// </summary>
public class SGUITabButton : MonoBehaviour
{
	public delegate void OnStateChange(bool state);
	static public SGUITabButton current;

	public UISprite target;
	public string normalSprite;
	public string selectedSprite;
	public string functionName = "OnSelected";
	public bool startsSelected = true;
	public UnityEngine.GameObject eventReceiver;
	public OnStateChange onStateChange;
	Transform groupRoot;
	Transform trans_;
	bool selected_ = true;
	bool started_;

	void Awake ()
	{
		trans_ = transform;
		groupRoot = trans_.parent;
		if (target == null) {
			target = GetComponentInChildren<UISprite> ();
		}
	}

	void Start ()
	{
		if (eventReceiver == null) {
			eventReceiver = gameObject;
		}
		// Inverted so that Set(startsSelected) below sees a change, which deselects sibling tabs
		// and fires the notifications.
		selected_ = !startsSelected;
		started_ = true;
		Set (startsSelected);
	}

	void OnEnable ()
	{
		UpdateImage ();
	}

	void UpdateImage ()
	{
		if (target != null) {
			target.spriteName = !selected_ ? normalSprite : selectedSprite;
			target.MakePixelPerfect ();
		}
	}

	/// <summary>
	/// Whether the button is checked or not.
	/// </summary>
	public bool isSelected {
		set {
			// Inside a group, a started tab cannot be deselected by setting it false or by
			// clicking; it turns off only when another tab in the group is selected.
			if (groupRoot == null || value || !started_) {
				Set (value);
			}
		}
		get {
			return selected_;
		}
	}

	void OnClick ()
	{
		if (enabled) {
			isSelected = !isSelected;
		}
	}

	/// <summary>
	/// Set the visual state of the toggle.
	/// </summary>
	void Set (bool state)
	{
		if (!started_) {
			selected_ = state;
			startsSelected = state;
			UpdateImage ();
		} else if (selected_ != state) {
			if (groupRoot != null) {
				if (state) {
					SGUITabButton[] arrComponents = groupRoot.GetComponentsInChildren<SGUITabButton> (true);
					foreach (SGUITabButton button in arrComponents) {
						if (button != this && button.groupRoot == groupRoot) {
							button.Set (false);
						}
					}
				}
			}
			selected_ = state;
			UpdateImage ();
			current = this;
			if (onStateChange != null) {
				onStateChange (selected_);
			}
			if (eventReceiver != null && !string.IsNullOrEmpty (functionName)) {
				eventReceiver.SendMessage (functionName, selected_, UnityEngine.SendMessageOptions.DontRequireReceiver);
			}
			current = null;
		}
	}
}
