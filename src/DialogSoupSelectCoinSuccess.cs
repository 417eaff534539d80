/*
 * Shows the payment-success notice, loading its icon the same way as the failure dialog; closing
 * also reports to V2Tutorial.
 */
using UnityEngine;

public class DialogSoupSelectCoinSuccess : BasicItemUtils {

	public void InitIcon() {
		TextureLoader.LoadTexture (transform.FindChild ("SpriteWindow").transform, 
			URLs.GetPaymentIconUrl ("100000000001m"));
	}

	public void CloseClicked() {
		V2Tutorial.Act ("action_close_dialog_soup_select_coin_success");
		Hide(true);
	}
}
