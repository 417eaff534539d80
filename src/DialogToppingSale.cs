/*
 * Topping sale dialog used in two steps. A WARNING instance, on yes, builds a second instance of
 * the same prefab as a SALE_CONFIRM, filled with the count, price total, icon and name. That
 * instance's yes sends APIShopSellItem. Results go to RamenInventoryRoot.instance, so this class's
 * handler does nothing.
 */
using UnityEngine;

public class DialogToppingSale : BasicItemUtils, APIBase.IAPIBaseEventHandler
{
	/** Dialog types
	  */
	public enum TYPE {
		SALE_CONFIRM = 0,
		WARNING		 = 1,
		RESULT		 = 2,
	}

	public TYPE type = TYPE.SALE_CONFIRM;

	public RamenInventoryInventoryItem _selecteditem = null;

	public RamenInventoryRoot ramenInventory;
	public UILabel countLabel;
	public UILabel ItemNameLabel;
	public GameObject spriteWindow;
	public string itemType = null;
	public string itemId = null;
	public RamenShopTypeIcon typeIcon;

	public int sendNum = 0;

	public GameObject yesNoButton;
	public GameObject closeButton;
	public UILabel description;

	public override void Start ()
	{
		RamenInventoryRoot.instance.isNowOpenDialog = false;
	}

	public void countSet ()
	{
		countLabel.text = "x" + Count;
	}

	public void dispItemName (string s) {
		RamenLabelUtils.setLabelOfItemNameGlobalDialog1lines (ItemNameLabel, s, 24);
	}

	public void APIEventHandler (APIBase iSender, bool iSuccess) {

	}

	void OnYesClick ()
	{

		// Hides first in every case; a RESULT dialog does nothing else.
		DialogManager.Instance.Hide (this, null);

		switch (type) {

		case TYPE.SALE_CONFIRM: {
				APIShopSellItem.Exec (RamenInventoryRoot.instance, itemType, itemId, Count);
				break;
			}
		case TYPE.WARNING: {
				GameObject obj = Instantiate (Resources.Load ("DialogToppingSale")) as GameObject;
				DialogToppingSale dialog = obj.GetComponent<DialogToppingSale> ();
				dialog.Init ();

				dialog.Count = Count;
				dialog.countSet ();
				dialog.itemType = itemType;
				dialog.ramenInventory = ramenInventory;
				// The confirm copy hides its close button, leaving only the yes and no choice.
				dialog.closeButton.SetActive (false);
				dialog.type = TYPE.SALE_CONFIRM;

				// The total is sendNum times the unit SalePrice, e.g. 3 × 50 = 150; the count
				// inside the color tag is shown in red.
				long saleAll = this.sendNum * this._selecteditem.skeltonref.itemToppingDataRef.SalePrice;
				dialog.description.text = "この食材を[ff0000]" + this.sendNum + "個[-]売却します。" +
											"\n売値 : " + saleAll.ToString() +
											"\n本当によろしいですか？";

				if (_selecteditem.skeltonref.itemToppingDataRef != null) {
					dialog.itemId = _selecteditem.skeltonref.itemToppingDataRef.ItemId;
					TextureLoader.LoadTexture (dialog.spriteWindow, 
												this._selecteditem.skeltonref.itemToppingDataRef.IconURL);
					dialog.typeIcon.dispIcon ("4", this._selecteditem.skeltonref.itemToppingDataRef.ItemSubCategory, false);
				}
				dialog.dispItemName (this._selecteditem.skeltonref.itemToppingDataRef.ItemName);
				DialogManager.Instance.Show (null, obj);
				break;
			}
		}
	}

	void OnCloseClick ()
	{
		DialogManager.Instance.Hide (this, null);
	}
}
