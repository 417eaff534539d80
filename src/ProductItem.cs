/*
 * One row of the shop grid. SetItem copies a product's name, price, remaining purchase count,
 * level-limit text and extra text onto the row. The buy button first runs the monthly cap check,
 * then starts the purchase through RamenIAB and blocks input until a result handler hides the
 * Disabler.
 */
using UnityEngine;

public class ProductItem : BasicItemUtils
{
	public APIPlatformSaGetProducts.Product item;

	public SGButton mBuyButton;
	public GameObject mLimitLevelObj;
	public UILabel mLimitLevelLabel;
	public UILabel mLimitCountLabel;

	public UILabel description;

	public override void Init()
	{
		base.Init();
	}

	public void SetItem(APIPlatformSaGetProducts.Product iItem)
	{
		item = iItem;

		Name = iItem.ProductName;
		Description = iItem.Price.ToString ();
		
		if (iItem.MaxCount != 0) {
			// Example: MaxCount 3 and CurCount 1 show 2 remaining; MaxCount 0 means unlimited and
			// clears the label.
			int remain = iItem.MaxCount - iItem.CurCount;
			if (remain <= 0) {
				mLimitCountLabel.text = "あと0回";
				// With no purchases left, the buy button is turned off.
				mBuyButton.enabled = false;
			} else {
				mLimitCountLabel.text = "あと" + remain.ToString () + "回";
			}
		}
		else {
			mLimitCountLabel.text = string.Empty;
		}

		if (iItem.MaxLevel != 0) {
			mLimitLevelLabel.text = "Lv" + iItem.MaxLevel + "までの限定割引！";
		
		} else {
			mLimitLevelObj.SetActive(false);	
		}

		description.text = iItem.OptText;
	}

	public void OnBuyButtonClick()
	{
		// A non-null dialog means the price would exceed the monthly cap, so the purchase is not
		// started.
		if (DialogRacoinLimit.Show (item.Price) != null) {
			return;
		}

		BuyRacoin.Self.purchaseObj.GetComponent<RamenIAB>().Purchase(item.ProductId);
		Disabler.Show(true, true);
	}
}
