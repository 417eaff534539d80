using UnityEngine;

/// <summary>
/// Food purchase sheet: the quantity is kept in the "Count" label, and cost and price are
/// recalculated from it.
/// </summary>
public class DialogFoodInfo : BasicItemUtils
{
	public override
	void
	Init(
	)
	{
		// Do the initialization of the base class object
		base.Init();

		this.calcPrice();
	}

	// Clicked this event at the maximum purchase button
	public void
	OnMaxBuyClick(
	)
	{
		// Fills the count up to the server's cap minus the amount already owned. For example, a
		// cap of 99 with 40 owned gives 59. A missing cap gives a negative count.
		int iMaxCount = StatusAccessor.Status.ServerStatus.GetInt("max_item_shop_num", 0);
		Utils.SetLabelInt("Count", iMaxCount-this.Item.HaveCount);
		this.calcPrice();
	}

	// Clicked this event at the number input purchase button
	public void
	OnInputBuyClick(
	)
	{
		InputDialog.Show(
			"仕入れ数",
			Utils.GetLabelInt("Count"),
			(count)=>{
				Utils.SetLabelInt("Count", count);
				this.calcPrice();
			}
		);
	}

	// Get the purchase cost
	private void
	calcPrice(
	)
	{
		// Without an item there is nothing to price, so Cost and Price keep their previous values.
		if ( this.Item == null )
		{
			return;
		}

		int iCount = Utils.GetLabelInt("Count");
		// Cost is the coin cost and Price is the sell value, each multiplied by the count. For
		// example, 3 units at 50 coins gives a Cost of 150.
		this.Cost	= iCount*this.Item.PriceCoin;
		this.Price	= iCount*this.Item.SellPrice;

	}

	// Clicked this event at the purchase button
	public void
	OnBuyClick(
	)
	{
	}
}
