/*
 * Offers to finish a cooking soup at once for coins. Init reads the cmp_soup_cost setting, shows
 * it and parses it into cost. CompleteClicked checks the player's coins and opens a payment
 * confirm whose OnHidden callback starts the instant purchase. APIEventHandler then reacts to the
 * payment result with a success or failure dialog.
 */
using System.Collections;
using UnityEngine;

public class DialogSoupSelectCoin : BasicItemUtils, APIBase.IAPIBaseEventHandler
{
	public SoupCell cell;
	private ServerStatus _serverStatus;
	private int cost;

	public override void Init() {
		base.Init();

		_serverStatus = ServerStatus.Instance;

		string num = _serverStatus.GetString ("cmp_soup_cost", string.Empty);

		Transform trans = transform.FindChild("Num");
		trans.GetComponent<UILabel>().text = num.ToString();

		// A non-numeric setting makes int.Parse throw here.
		cost = int.Parse (num);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess) {
		// On success, every open dialog is cleared, the cell is completed and cost is deducted
		// from the local coin count before the success dialog appears.
		if (iSender is APIPlatformSaPayment && iSuccess != false) {
			DialogManager.Instance.Clear();
			cell.StatusComplete ();
			StatusAccessor.Status.MyStatus.Coin -= cost;
			Hide (true);

			GameObject dialog = DialogManager.Instance.CreateDialog ("DialogSoupSelectCoinSuccess");
			DialogSoupSelectCoinSuccess dialogSoupSelectCoinSuccess = dialog.GetComponent<DialogSoupSelectCoinSuccess>();
			dialogSoupSelectCoinSuccess.InitIcon ();
			DialogManager.Instance.Show(null, dialog);
			Gold.Show (false);
			SoundManager.PlaySE ("se20");
		} else if (iSender is APIPlatformSaPayment && iSuccess == false) {
			Hide (true);

			GameObject dialog = DialogManager.Instance.CreateDialog ("DialogSoupSelectCoinFailure");
			DialogSoupSelectCoinFailure dialogSoupSelectCoinFailure = dialog.GetComponent<DialogSoupSelectCoinFailure>();
			dialogSoupSelectCoinFailure.InitIcon ();
			DialogManager.Instance.Show(null, dialog);
		}
	}

	public void CompleteClicked()
	{
		string num = _serverStatus.GetString ("cmp_soup_cost", string.Empty);

		if (StatusAccessor.Status.MyStatus.Coin >= int.Parse (num)) {

			Gold.SetPos ();

			V2Tutorial.Act ("action_click_soupselect_payment_confirm");
			// This dialog hides right after opening the confirm, yet it stays the receiver of the
			// confirm callback and of the payment result.
			DialogPaymentConfirm.Show("ラーコインで今すぐ完成！を購入しますか？", this.OnHidden, int.Parse (num), true, false);
			Hide (true);
		} else {
			Hide (true);
			GameObject dialog = DialogManager.Instance.CreateDialog("DialogCoinNotEnought");
			DialogManager.Instance.Show(null, dialog);
		}
	}

	private void OnHidden(Component iSender, Hashtable aData)
	{
		if ((aData != null) && aData.ContainsKey("OK")) {
			V2Tutorial.Act ("action_click_payment_confirm_yes");
			// The slot number is passed as a string and the quantity is always 1.
			PaymentConnector.StartBuyInstant(this, "1", StatusAccessor.Status.MyStatus.ShopID, cell.SlotNo.ToString(), 
				_serverStatus.GetString("cmp_soup_name", string.Empty), this.cost, 1);
		}
	}

	public void ReturnClicked()
	{
		Hide(true);
		GameObject dialog = DialogManager.Instance.CreateDialog("DialogSoupSelect");

		DialogSoupSelect dialogSoupSelect = dialog.GetComponent<DialogSoupSelect>();
		dialogSoupSelect.cell = cell;
		dialogSoupSelect.Init();

		DialogManager.Instance.Show(null, dialog);
	}

	public void CloseClicked()
	{
		Hide (true);
	}
}
