/*
 * Plain data record for one inventory entry. Each initWith method sets the item type, one typed
 * reference, the new flag and the item id. It also marks the entry locked at the item's shop level
 * when that level is above 0.
 */
using UnityEngine;

public class RamenInventoryInventoryItemSkelton
{
	public ItemStatus.ITEMTYPE	itemType;
	public string				itemID;
	public int					itemHaveCount;
	public ItemSoupRecipe 		itemSoupRecepiDataRef;
	public ItemTopping			itemToppingDataRef;
	public ItemNoodle	 		itemNoodleDataRef;
	public ItemLabor itemPartTimerRef;
	public ItemBaseItem 		itemAvatarPartsRef;
	
	public bool 				isLocked;
	/// <summary>
	/// -1 means no level lock.
	/// </summary>
	public int					intOfLevelLock = -1;
	public bool					isAlreadyHave;
	
	public string				ID;
	public int					sortIndex;
	public bool					isNew;
	
	public RamenInventoryInventoryItemSkelton()
	{
		
	}
	
	public void destroy()
	{
		itemSoupRecepiDataRef = null;
		itemToppingDataRef = null;
		itemNoodleDataRef = null;
		itemPartTimerRef = null;
		itemAvatarPartsRef = null;
	}
	
	/// <summary>
	/// The finalizer only nulls the references through destroy.
	/// </summary>
	~RamenInventoryInventoryItemSkelton()
	{
		destroy();
	}
	
	/// <summary>
	/// Locks the entry at level n, the same state the init methods set from LimitShopLevel.
	/// </summary>
	public void showLevelLock(int n)
	{
		isLocked = true;
		intOfLevelLock = n;
	}
	
	public void initWithItemTopping( ItemTopping tdata )
	{
		itemType = ItemStatus.ITEMTYPE.TOPPING;
		itemToppingDataRef = tdata;
		// A LimitShopLevel of 0 or below leaves isLocked and intOfLevelLock as they were, so init
		// never clears an earlier lock.
		if( tdata.LimitShopLevel > 0)
		{
			isLocked = true;
			intOfLevelLock = tdata.LimitShopLevel;
		}
		isNew			= tdata.IsNew;
		itemID			= tdata.ItemId;
	}
	
	public void initWithItemNoodle( ItemNoodle ndata )
	{
		itemType = ItemStatus.ITEMTYPE.NOODLE;
		itemNoodleDataRef = ndata;
		if( ndata.LimitShopLevel > 0)
		{
			isLocked = true;
			intOfLevelLock = ndata.LimitShopLevel;
		}
		isNew			= ndata.IsNew;
		itemID			= ndata.ItemId;
	}
	
	public void initWithItemSoupRecipe( ItemSoupRecipe srdata)
	{
		itemType = ItemStatus.ITEMTYPE.SOUPRECIPE;
		itemSoupRecepiDataRef = srdata;
		if( srdata.LimitShopLevel > 0)
		{
			isLocked = true;
			intOfLevelLock = srdata.LimitShopLevel;
		}
		isNew			= srdata.IsNew;
		itemID			= srdata.ItemId;
	}
	
	public void initWithItemParttimeworker( ItemLabor pdata )
	{
		itemType = ItemStatus.ITEMTYPE.PARTTIMER;
		itemPartTimerRef = pdata;
		if( pdata.LimitShopLevel > 0)
		{
			isLocked = true;
			intOfLevelLock = pdata.LimitShopLevel;
		}
		isNew			= pdata.IsNew;
		itemID			= pdata.ItemId;
	}
	
}
