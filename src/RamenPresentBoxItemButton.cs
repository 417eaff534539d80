/*
 * Holds a reference to its parent present-box row and has a press handler with an empty body.
 */
using UnityEngine;

public class RamenPresentBoxItemButton : MonoBehaviour {
	public RamenPresentBoxItem parentItem;

	void OnPress(bool b)
	{
		if (!b)
		{

		}

	}
}
