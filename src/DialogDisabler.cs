using UnityEngine;

/// <summary>
/// Blocks taps on what lies behind the dialogs of DialogManager. DialogManager moves it in z so it
/// stays just behind the front-most dialog.
/// </summary>
public class DialogDisabler : MonoBehaviour
{
	static DialogDisabler instance_ = null;

	void Awake () {
		// The first instance is kept. Show, Hide and SetPosition do nothing until one exists.
		if (instance_ == null) {
			instance_ = this;
		}
	}

	void Start () {
		Hide();
	}

	static public void Show () {
		if (instance_ != null)
		{
			instance_.gameObject.SetActive(true);
		}
	}

	static public void Hide () {
		if (instance_ != null)
		{
			instance_.gameObject.SetActive(false);
		}
	}

	static public void SetPosition (Vector3 iPosition) {
		if (instance_ != null)
		{
			instance_.transform.localPosition = iPosition;
		}
	}
}
