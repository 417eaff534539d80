/*
 * Refreshes the ramen button from the player's slots. Slots with stock add their counts to the
 * label, which is hidden at zero. Empty or sold-out slots are counted into the badge. The Normal
 * sprite changes depending on whether any slot still has stock.
 */
using UnityEngine;

public class RamenButton : MonoBehaviour {
	public UILabel countLabel;

	public void SetRamen() {
		RamenSlot slot = StatusAccessor.Status.MyStatus.RamenSlot;
		int nodata = 0;
		int count = 0;
		bool soldout = true;
		foreach(SlotItemRamen ramen in slot) {
			if(ramen != null ) {
				if(!ramen.IsSoldOut) {
					soldout = false;
					count += ramen.Count;
					continue;
				}
			}
			// Both null slots and sold-out slots reach this line.
			++nodata;
		}
		countLabel.text = count.ToString();
		
		countLabel.gameObject.SetActive((count > 0) ? true : false );
		
		SGButton button = GetComponent<SGButton> ();
		// The sprite switch also runs only when the button has a badge.
		if (button != null && button.badge != null) {
			button.badge.Show (nodata);
			Transform normalButton = transform.Find("Normal");
			if(normalButton != null) {
				UISprite sprite = normalButton.gameObject.GetComponent<UISprite>();
				if(sprite != null) {
					if(soldout == false) {
						sprite.spriteName = "unei_ui_btn_ramen0";
					}else {
						sprite.spriteName = "unei_ui_btn_ramen1";
					}
				}
			}

		}
	}
	
}
