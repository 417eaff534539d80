/// <summary>
/// One entry of the editor's ingredient list: a soup, a noodle or a topping the player holds.
/// </summary>
public class RamenEditorSozaiCardSkelton
{
	/// <summary>
	/// Picks which of the three data references is filled; the card's disp reads only the matching
	/// one, and any type other than SOUP or NOODLE reads the topping.
	/// </summary>
	public ItemStatus.ITEMTYPE itemType;
	public string itemID;
	/// <summary>
	/// Copied from HasCount at init; the card draws it in red when zero or less.
	/// </summary>
	public int itemHaveCount;
	public UserItemSoup itemSoupDataRef;
	public UserItemNoodle itemNoodleDataRef;
	public UserItemTopping itemToppingDataRef;

	public RamenEditorSozaiCardSkelton()
	{
		this.itemSoupDataRef = null;
		this.itemNoodleDataRef = null;
		this.itemToppingDataRef = null;
	}

	/// <summary>
	/// Drops only the three references; itemType, itemID and itemHaveCount keep their values.
	/// </summary>
	public void destroy()
	{
		this.itemSoupDataRef = null;
		this.itemNoodleDataRef = null;
		this.itemToppingDataRef = null;
	}

	/// <summary>
	/// Sets only the soup reference; the other two keep whatever they held before.
	/// </summary>
	public void initWithUserItemSoup(UserItemSoup sdata)
	{
		this.itemType = ItemStatus.ITEMTYPE.SOUP;
		this.itemSoupDataRef = sdata;
		this.itemID = sdata.ItemId;
		this.itemHaveCount = sdata.HasCount;
	}

	public void initWithUserItemNoodle(UserItemNoodle ndata)
	{
		this.itemType = ItemStatus.ITEMTYPE.NOODLE;
		this.itemNoodleDataRef = ndata;
		this.itemID = ndata.ItemId;
		this.itemHaveCount = ndata.HasCount;
	}

	public void initWithUserItemTopping(UserItemTopping tdata)
	{
		this.itemType = ItemStatus.ITEMTYPE.TOPPING;
		this.itemToppingDataRef = tdata;
		this.itemID = tdata.ItemId;
		this.itemHaveCount = tdata.HasCount;
	}
}
