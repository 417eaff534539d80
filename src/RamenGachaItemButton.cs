/*
 * Relays a draw-button click to the owning gacha item, along with the ticket on the button's
 * parent and that ticket's point type, or -1 when no ticket is found.
 */
using UnityEngine;

public class RamenGachaItemButton : MonoBehaviour {
	
	public RamenGachaGachaItem parentItem;
	
	void OnClick(){

		RamenGachaGachaItemOneTicket onet =  this.transform.parent.gameObject.GetComponent<RamenGachaGachaItemOneTicket>();
		int ptype = (bool)onet ?onet.pointType :-1;
		
		if(parentItem == null)return;
		parentItem.buttonClicked(ptype, onet);
	}
	
}
