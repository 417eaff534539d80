using UnityEngine;
using System.Collections;

/// <summary>
/// 支払い確認ダイアログ。Yes closes it with "OK" in the data that iOnHidden is given; any other close
/// passes null. The price is shown in coins, gold or tower points.
/// </summary>
public class DialogPaymentConfirm : BaseDialog
{
	public static void Show(string iMessage, DialogManager.DialogManagerDelegate iOnHidden, int iPrice, bool iIsCoin, bool iIsWakai = false)
	{
		// A failed load returns null and no dialog is shown.
		GameObject lDialog = Instantiater.Create("DialogPaymentConfirm");
		if (lDialog != null)
		{
			lDialog.transform.FindChild("Message").GetComponent<UILabel>().text = iMessage;
			lDialog.transform.FindChild("Price").GetComponent<UILabel>().text = iPrice.ToString();
			lDialog.transform.FindChild("Coin").gameObject.SetActive(iIsCoin);
			lDialog.transform.FindChild("Gold").gameObject.SetActive(!iIsCoin && !iIsWakai);
			lDialog.transform.FindChild("Wakai").gameObject.SetActive(iIsWakai);
			DialogManager.Instance.Show(null, lDialog, iOnHidden);
		}
	}

	/// <summary>
	/// はいボタン押下
	/// </summary>
	public void OnYesClick()
	{
		Hashtable lData = new Hashtable();
		lData.Add("OK", true);
		DialogManager.Instance.Hide(this, lData);
	}

	/// <summary>
	/// いいえボタン押下
	/// </summary>
	public void OnNoClick()
	{
		DialogManager.Instance.Hide(this, null);
	}
}
