/*
 * Forwards a click to RamenShopRoot.instance.buttonClicked with this button's buttonType.
 */
using UnityEngine;

public class RamenShopButtonSendToRoot : MonoBehaviour
{
	public enum BUTTON_TYPE {
		QUIT,
		OPEN_NOAH,
	};
	public BUTTON_TYPE buttonType;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	void OnClick()
	{
		RamenShopRoot.instance.buttonClicked(buttonType);
	}
}
