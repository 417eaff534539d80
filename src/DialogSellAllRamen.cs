using UnityEngine;

/// <summary>
/// Asks whether to sell out the selected ramen slot at once for the coin price that the check
/// gave (APICheckSellAllRamen, or APITowerCheckToSellAll for the tower's slot). Yes sends the
/// sale; its reply goes to the screen's handler.
/// </summary>
[RequireComponent(typeof(BaseDialog))]
public class DialogSellAllRamen : MonoBehaviour
{
	public UILabel labelPrice;
	public GameObject okButton;

	private APIBase.IAPIBaseEventHandler handler_;
	private bool isTower_;

	public static GameObject Show(APIBase.IAPIBaseEventHandler handler, bool isTower)
	{
		return Show("Dialogs/DialogSellAllRamen", handler, isTower);
	}

	protected static GameObject Show(string path, APIBase.IAPIBaseEventHandler handler, bool isTower)
	{
		GameObject dialog = Instantiate(Resources.Load(path)) as GameObject;
		if (dialog != null) {
			DialogSellAllRamen dialogSellAllRamen = dialog.GetComponent<DialogSellAllRamen>();
			dialogSellAllRamen.handler_ = handler;
			dialogSellAllRamen.isTower_ = isTower;
			dialogSellAllRamen.labelPrice.text = (isTower ? APITowerCheckToSellAll.Price : APICheckSellAllRamen.Price).ToString();
			DialogManager.Instance.Show(null, dialog);
		}
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
		if (value as GameObject == okButton) {
			Disabler.Show(true, true);
			if (isTower_) {
				APITowerSellAllRamen.Exec(handler_);
			} else {
				APISellAllRamen.Exec(handler_, StatusAccessor.Status.MyStatus.ShopID, APICheckSellAllRamen.SlotNum);
			}
		}
	}
}
