/*
 * A slot cell that, when pressed, offers to unlock the next ramen or soup slot for coins. SetLevel
 * switches the cell between a numbered view and a coming-soon view, and a level of zero or less
 * makes presses ignored. DidPress checks the coin balance and shows either a payment confirmation
 * or a not-enough-coins dialog. OnConfirm starts the purchase with this cell as the event handler.
 * APIEventHandler then receives the payment result, stores the new coin balance and requests fresh
 * slot data, and on that reply it rebuilds the parent slot manager. The Disabler is shown before
 * each request and hidden when each reply arrives.
 */
using System;
using System.Collections;
using UnityEngine;

public class LockedCell: BaseCell, APIBase.IAPIBaseEventHandler
{

	public UILabel		label;
	public GameObject	normal;
	public GameObject	commingSoon;

	/// <summary>
	/// A level of zero or less means coming soon.
	/// </summary>
	private int			level_;

	public enum ItemType
	{
		ramen = 1,
		soup,
	}
	/// <summary>
	/// This selects which slot's price and count are used, and whether type id "1" or "2" is sent.
	/// </summary>
	public ItemType itemType = ItemType.soup;

	// Use this for initialization
	void Start ()
	{
		// APIEventHandler later casts this manager to UIRamenSlot or UISoupSlot. If the parent has
		// neither, the refresh is skipped.
		manager_ = this.transform.parent.GetComponent<SlotManager>();
	}

	public void SetLevel(int level)
	{
		level_ = level;

		if (level_ > 0)
		{
			label.text = "" + level_;
			normal.SetActive(true);
			commingSoon.SetActive(false);
		}
		else
		{
			normal.SetActive(false);
			commingSoon.SetActive(true);
		}
	}

	public int GetLevel()
	{
		return level_;
	}

	protected override bool DidPress()
	{
		// Coming-soon cells return false. Any other press returns true, even when coins are short.
		if (level_ <= 0)
		{
			return false;
		}

		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		string message = "";
		Boolean isSatisfied = true;
		Int32 price = 0;

		if (itemType == ItemType.ramen)
		{
			price = myStatus.RamenSlot.Coin;
			// For example, 100 coins against a price of 150 fails, so DialogCoinNotEnought is
			// shown instead.
			isSatisfied = (myStatus.Coin >= myStatus.RamenSlot.Coin);

			message = "ラーコイン(" + myStatus.RamenSlot.Coin + ")でラーメンスロットを解除しますか？";
		}
		else if (itemType == ItemType.soup)
		{
			price = myStatus.SoupSlot.Coin;
			isSatisfied = (myStatus.Coin >= myStatus.SoupSlot.Coin);

			message = "ラーコイン(" + myStatus.SoupSlot.Coin + ")でスープスロットを解除しますか？";
		}

		if (isSatisfied)
		{
			DialogPaymentConfirm.Show(message, OnConfirm, price, true, false);
		}
		else
		{
			DialogCoinNotEnought.Show();
		}

		return true;
	}

	public void OnConfirm(Component aSender, Hashtable aData)
	{
		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		// Only a reply whose data holds the key "OK" starts a purchase. Any other reply does
		// nothing.
		if (aData != null && aData.ContainsKey("OK"))
		{
			Disabler.Show(true, true);
			if (itemType == ItemType.ramen)
			{
				// The count plus one asks for the next slot. The type id "1" here matches the
				// TypeId check in APIEventHandler.
				PaymentConnector.StartBuyExpandSlot(this, "1", myStatus.ShopStatus.ShopID, myStatus.RamenSlot.Count+1, StatusAccessor.Status.ServerStatus.GetString("ramen_slot_unlock_name", ""), myStatus.RamenSlot.Coin, 1);
			}
			else if (itemType == ItemType.soup)
			{
				PaymentConnector.StartBuyExpandSlot(this, "2", myStatus.ShopStatus.ShopID, myStatus.SoupSlot.Count+1, StatusAccessor.Status.ServerStatus.GetString("soup_slot_unlock_name", ""), myStatus.SoupSlot.Coin, 1);
			}
		}
	}

	public void APIEventHandler(APIBase iSender, Boolean iSuccess)
	{
		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		// This runs on every reply, failures included. The follow-up requests below show the
		// Disabler again.
		Disabler.Hide ();

		if (iSender is APIPlatformSaPayment && iSuccess)
		{
			Gold.Show (false);
			myStatus.Coin = APIPlatformSaPayment.Racoin;

			for (Int32 i = 0, e = APIPlatformSaPayment.ResSize; i < e; i++)
			{
				APIPlatformSaPayment.ResultData resultData = APIPlatformSaPayment.ResultDatas[i];

				//何かしらの理由で決済が失敗した場合
				if (resultData.ResStr != "OK") continue;

				// Only successful results with VariationId "3" lead to a slot refresh.
				if (resultData.VariationId != "3") continue;

				//ラーメンスロット解除
				if (resultData.TypeId == "1")
				{
					Disabler.Show(true, true);
					APIOperationGetRamenValue.Exec(this, int.Parse(myStatus.ShopID));
				}

				//スープスロット解除
				else if (resultData.TypeId == "2")
				{
					Disabler.Show(true, true);
					APISoupUserSoup.Exec(this, myStatus.ShopID);
				}
			}
		}
		//ラーメンスロットの最新情報を取得してくる
		else if (iSender is APIOperationGetRamenValue)
		{
			myStatus.RamenSlot.SetUpItems(true);
			// The count is padded to two digits, so a Count of 3 gives "100000001003m".
			DialogPaymentCompleted.Show("ラーメンスロット解除！！", String.Format("1000000010{0:D2}m", myStatus.RamenSlot.Count));
			UIRamenSlot manager = manager_ as UIRamenSlot;

			if (manager != null)
			{
				// This keeps the selection callback from before the rebuild and puts it back
				// afterwards, whatever SetRamenSlot does to it.
				SlotManager.OnSelectSlotDelegate onSelectSlotDelegate = manager.onSelectSlotDelegate;
				manager.SetRamenSlot(myStatus.RamenSlot, false, true, null);
				manager.onSelectSlotDelegate = onSelectSlotDelegate;
			}
		}
		//スープスロットの最新情報を取得してくる
		else if (iSender is APISoupUserSoup)
		{
			myStatus.SoupSlot.SetUpItems();
			DialogPaymentCompleted.Show("スープスロット解除！！", String.Format("1000000011{0:D2}m", myStatus.SoupSlot.Count));
			UISoupSlot manager = manager_ as UISoupSlot;

			if (manager != null)
			{
				SlotManager.OnSelectSlotDelegate onSelectSlotDelegate = manager.onSelectSlotDelegate;
				manager.SetSoupSlot(myStatus.SoupSlot, false, null);
				manager.onSelectSlotDelegate = onSelectSlotDelegate;
			}
		}
	}

}
