/*
 * Forwards a click on this object, tagged with its buttonType, to
 * RamenZukanRoot.instance.buttonClicked.
 */
using UnityEngine;

public class RamenZukanButtonSendToRoot : MonoBehaviour
{
	public RamenZukanButtonSendToRoot.BUTTON_TYPE buttonType;

	public enum BUTTON_TYPE
	{
		QUIT,
	}

	void Start ()
	{
	}
	
	void Update ()
	{
	}

	private void OnClick()
	{
		RamenZukanRoot.instance.buttonClicked(buttonType);
	}
}
