/*
 * Shows a payment-completed message through DialogManager; Show fills its Message label and icon,
 * and the close button hides it without passing any data.
 */
using UnityEngine;

/// <summary>
/// 支払い完了ダイアログ。iIconId names the payment icon (URLs.GetPaymentIconUrl).
/// </summary>
public class DialogPaymentCompleted : BaseDialog
{
	public static void Show(string iMessage, string iIconId)
	{
		GameObject lDialog = Instantiater.Create("DialogPaymentCompleted");
		if (lDialog != null)
		{
			lDialog.transform.FindChild("Message").GetComponent<UILabel>().text = iMessage;
			// The icon image comes from the URL that URLs builds from iIconId.
			TextureLoader.LoadTexture(lDialog.transform.FindChild("SpriteWindow"), URLs.GetPaymentIconUrl(iIconId));
			DialogManager.Instance.Show(null, lDialog);
		}
	}

	/// <summary>
	/// 閉じるボタン押下
	/// </summary>
	public void OnCloseClick()
	{
		DialogManager.Instance.Hide(this, null);
	}
}
