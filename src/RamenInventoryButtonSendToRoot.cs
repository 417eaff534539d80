/*
 * Forwards an NGUI click on this button to the inventory root, tagged with its BUTTON_TYPE, which
 * defaults to QUIT.
 */
using UnityEngine;

public class RamenInventoryButtonSendToRoot : MonoBehaviour
{
	public RamenInventoryButtonSendToRoot.BUTTON_TYPE buttonType = RamenInventoryButtonSendToRoot.BUTTON_TYPE.QUIT;
	
	public RamenInventoryButtonSendToRoot()
	{
	}
	
	private void Start()
	{
	}
	
	private void Update()
	{
	}
	
	private void OnClick()
	{
		RamenInventoryRoot.instance.buttonClicked(this.buttonType);
	}
	
	public enum BUTTON_TYPE
	{
		QUIT
	}
}
