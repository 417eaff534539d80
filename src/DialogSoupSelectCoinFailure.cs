/*
 * Shows the payment-failed notice, with a fixed payment icon loaded into its SpriteWindow child;
 * closing just hides it.
 */
using UnityEngine;

public class DialogSoupSelectCoinFailure : BasicItemUtils {

	public void InitIcon() {
		TextureLoader.LoadTexture (transform.FindChild ("SpriteWindow").transform, 
			URLs.GetPaymentIconUrl ("100000000001m"));
	}

	public void CloseClicked() {
		Hide(true);
	}
}
