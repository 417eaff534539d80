using System.Collections;
using UnityEngine;

/// <summary>
/// A ramen of a slot: its name, price (working points for the tower), bowls left and experience.
/// The sale screens hold one as their panel; as a dialog it shows a friend's ramen, which the
/// player may eat (APIOperationActionDirect) while eating points last.
/// </summary>
[RequireComponent(typeof(BaseDialog))]
public class DialogRamen : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
	public UILabel labelName;
	public UILabel labelPrice;
	public UILabel labelCount;
	public UILabel labelExp;
	public GameObject eatButton;

	private SlotItemRamen ramen_;

	public static GameObject Show(SlotItemRamen ramen, bool isMine, DialogManager.DialogManagerDelegate onHidden = null)
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogRamen")) as GameObject;
		if (dialog != null) {
			DialogRamen dialogRamen = dialog.GetComponent<DialogRamen>();
			dialogRamen.SetRamen(ramen, isMine, false, string.Empty);
			DialogManager.Instance.Show(null, dialog, onHidden);
		}
		return dialog;
	}

	/// <summary>
	/// Shows ramen (null for an empty slot); isMine tells the player's own ramen, rid whose it is.
	/// </summary>
	public void SetRamen(SlotItemRamen ramen, bool isMine, bool isTower, string rid)
	{
		ramen_ = ramen;
		bool hasRamen = ramen != null && !ramen.IsEmpty;
		labelName.text = hasRamen ? ramen.ItemName : string.Empty;
		labelPrice.text = hasRamen ? (isTower ? ramen.WorkingPoint : ramen.SellPrice).ToString() : string.Empty;
		labelCount.text = hasRamen ? ramen.Count.ToString() : string.Empty;
		labelExp.text = hasRamen ? ramen.Exp.ToString() : string.Empty;
		if (eatButton != null) {
			eatButton.SetActive(hasRamen && !isMine && !isTower &&
				StatusAccessor.Status.FriendStatus.Status == "A" &&
				StatusAccessor.Status.MyStatus.EatingPoint > 0);
		}
	}

	public void OnPressButton(object value)
	{
		if (value as GameObject == eatButton) {
			FriendStatus friend = StatusAccessor.Status.FriendStatus;
			Disabler.Show(true, true);
			APIOperationActionDirect.Exec(this, friend.FriendRId, APIOperationActionDirect.ACTION_EAT,
				friend.ShopId, ramen_.ItemId, ramen_.SlotNo);
		} else {
			DialogManager.Instance.Hide(this, null);
		}
	}

	/// <summary>
	/// After eating: one eating point less, the eating scene, then what it gave.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		Disabler.Hide();
		if (!iSuccess || !(iSender is APIOperationActionDirect)) {
			return;
		}
		if (APIOperationActionDirect.ActionType == APIOperationActionDirect.ACTION_EAT) {
			StatusAccessor.Status.MyStatus.EatingPoint -= 1;
			Mission.Instance.AteRamen();

			Hashtable data = new Hashtable();
			data.Add("eat", true);
			DialogManager.Instance.Hide(this, data);

			DialogEat.Show(ramen_.SoupSubCategoryId);
			if (APIOperationActionDirect.ItemNum > 0) {
				for (int i = 0; i < APIOperationActionDirect.ItemNum; i++) {
					DialogAte.Show(ramen_.ItemName, APIOperationActionDirect.Items[i]);
				}
			} else {
				DialogAte2.Show(ramen_.ItemName);
			}
		}
	}
}
