/// <summary>
/// One collection book entry: its kind, the single master item it shows, and whether the player
/// has ever owned it.
/// </summary>
public class RamenZukanZukanItemSkelton
{
	/// <summary>
	/// UNDEFINED (never owned) shows the locked cell; the list handlers set HAVE for owned items.
	/// </summary>
	public enum Status
	{
		UNDEFINED,
		HAVE,
	}

	public ItemStatus.ITEMTYPE	itemType;
	public Status				status = Status.UNDEFINED;
	public ItemSoupRecipe		itemSoupRecepiDataRef;
	public ItemTopping			itemToppingDataRef;
	public ItemNoodle			itemNoodleDataRef;

	public void destroy()
	{
		itemSoupRecepiDataRef = null;
		itemToppingDataRef = null;
		itemNoodleDataRef = null;
	}

	public void initWithItemTopping( ItemTopping tdata )
	{
		itemType = ItemStatus.ITEMTYPE.TOPPING;
		itemToppingDataRef = tdata;
	}

	public void initWithItemNoodle( ItemNoodle ndata )
	{
		itemType = ItemStatus.ITEMTYPE.NOODLE;
		itemNoodleDataRef = ndata;
	}

	public void initWithItemSoupRecipe( ItemSoupRecipe srdata )
	{
		itemType = ItemStatus.ITEMTYPE.SOUPRECIPE;
		itemSoupRecepiDataRef = srdata;
	}
}
