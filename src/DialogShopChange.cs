/*
 * Confirms the purchase of a shop layout chosen in ShopChange. ShopChange.OnRemodeling fills its
 * fields and sets main before showing it. ChangeClicked sends APIShopintChangeShopInt with the
 * shop ID and itemId. On a successful response APIEventHandler closes this dialog and opens
 * DialogShopChangeComplete linked to the same ShopChange. It also sets main.isChanged, updates the
 * local shop status and reports the size, item and paid gold to Mission.
 */
using UnityEngine;

public class DialogShopChange : BasicItemUtils, APIBase.IAPIBaseEventHandler
{
	public ShopChange main;
	public string itemId;
	public string itemSize;
	public UILabel spLaborLabel;
	public UILabel towerLaborLabel;
	public int BonusSpLabor;

	public int Chair
	{
		set
		{
			Utils.SetLabelInt("Chair", value);
		}
		get
		{
			return Utils.GetLabelInt("Chair");
		}
	}

	public int Labor
	{
		set
		{
			Utils.SetLabelInt("Labor", value);
		}
		get
		{
			return Utils.GetLabelInt("Labor");
		}
	}

	public override void Init()
	{
		base.Init();
		this.Chair = 0;
		this.Labor = 0;
		this.spLaborLabel.text = string.Empty;
		this.towerLaborLabel.text = string.Empty;
		this.BonusSpLabor = 0;
	}

	/// <summary>
	/// Only a successful APIShopintChangeShopInt response is handled; failures and other senders
	/// fall through with nothing done here.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APIShopintChangeShopInt && iSuccess)
		{
			Transition.Hide(0L);
			Disabler.Hide();
			this.Hide(true);
			GameObject gameObject = DialogManager.Instance.CreateDialog("DialogShopChangeComplete");
			DialogShopChangeComplete component = gameObject.GetComponent<DialogShopChangeComplete>();
			component.Init();
			component.Name = APIShopintChangeShopInt.ItemName;
			component.main = this.main;
			this.main.isChanged = true;
			StatusAccessor.Status.MyStatus.ShopStatus.ChangeShopInterior();
			DialogManager.Instance.Show(null, gameObject, null, 0, false);
			Gold.Show(true);
			SoundManager.PlaySE("se20");
			Mission.Instance.ExpandedShop(this.itemSize);
			Mission.Instance.RemodeledShop(this.itemId);
			Mission.Instance.PaidGold(APIShopintChangeShopInt.Gold);
		}
	}

	public void ChangeClicked()
	{
		// Input stays blocked from the request until the success branch hides the Disabler.
		Disabler.Show(true, true);
		Gold.SetPos();
		APIShopintChangeShopInt.Exec(this, StatusAccessor.Status.MyStatus.ShopID, this.itemId);
	}

	public void CloseClicked()
	{
		this.Hide(true);
	}
}
