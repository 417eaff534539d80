/*
 * Button that starts hidden and, each time it is shown, restarts its optional TweenPosition from
 * the beginning.
 */
using UnityEngine;

public class CloseTransButton : MonoBehaviour {

	private UITweener tweenPos;

	void Start () {
		tweenPos = GetComponent<TweenPosition>();
		Hide ();
	}

	public void Show()
	{
		gameObject.SetActive (true);
		if (tweenPos != null) {
			tweenPos.Reset ();
			tweenPos.Play (true);
		}
	}

	public void Hide()
	{
		gameObject.SetActive (false);
	}
}
