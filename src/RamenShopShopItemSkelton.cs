/// <summary>
/// Describes one shop entry: its item type and ID, a reference to one item record, its lock state
/// and display fields. Each initWith method sets itemType and one reference, copies IsNew and
/// ItemId, and locks the entry at the item's LimitShopLevel when that level is above 0; a level of
/// 0 or less leaves isLocked and intOfLevelLock (default -1) untouched. showLevelLock locks the
/// entry with whatever level is given. destroy, and finalize, which only calls it, null all five
/// item references but leave the type, ID and flags as they are. Example: a topping with
/// LimitShopLevel 5 ends with isLocked true and intOfLevelLock 5.
/// </summary>
public class RamenShopShopItemSkelton {
	public ItemStatus.ITEMTYPE itemType;
	public string itemID;
	public int itemHaveCount;
	public ItemSoupRecipe itemSoupRecepiDataRef;
	public ItemTopping itemToppingDataRef;
	public ItemNoodle  itemNoodleDataRef;
	public ItemLabor itemLaborRef;
	public ItemAvatar itemAvatarPartsRef;
	
	public bool isLocked;
	public int intOfLevelLock = -1;

	public bool isAlreadyHave;
	
	public string ID;
	public int sortIndex;
	public bool isNew ;
	
	public RamenShopShopItemSkelton() {
		this.itemSoupRecepiDataRef = null;
		this.itemNoodleDataRef = null;
		this.itemToppingDataRef = null;
		this.itemLaborRef = null;
		this.itemAvatarPartsRef = null;		
	}
	
	public void destroy() {
		this.itemSoupRecepiDataRef = null;
		this.itemNoodleDataRef = null;
		this.itemToppingDataRef = null;
		this.itemLaborRef = null;
		this.itemAvatarPartsRef = null;		
	}
	
	public void finalize() {
		destroy();
	}
	
	public void showLevelLock(int n){
		this.isLocked = true;
		this.intOfLevelLock = n;
	}
	
	public void initWithItemTopping(ItemTopping tdata){
		this.itemType = ItemStatus.ITEMTYPE.TOPPING;
		this.itemToppingDataRef = tdata;
		if(tdata.LimitShopLevel>0){
			this.isLocked = true;
			this.intOfLevelLock = tdata.LimitShopLevel;
		}
		this.isNew = tdata.IsNew;
		this.itemID = tdata.ItemId;
	}
	public void initWithItemNoodle(ItemNoodle ndata)
	{
		this.itemType = ItemStatus.ITEMTYPE.NOODLE;
		this.itemNoodleDataRef = ndata;
		if(ndata.LimitShopLevel>0){
			this.isLocked = true;
			this.intOfLevelLock = ndata.LimitShopLevel;
		}
		this.isNew = ndata.IsNew;
		this.itemID = ndata.ItemId;
	}
	public void initWithItemSoupRecipe(ItemSoupRecipe srdata)
	{
		this.itemType = ItemStatus.ITEMTYPE.SOUPRECIPE;
		this.itemSoupRecepiDataRef = srdata;
		if(srdata.LimitShopLevel>0){
			this.isLocked = true;
			this.intOfLevelLock = srdata.LimitShopLevel;
		}
		this.isNew = srdata.IsNew;
		this.itemID = srdata.ItemId;
	}

	public void initWithItemParttimeworker(ItemLabor pdata)
	{
		this.itemType = ItemStatus.ITEMTYPE.PARTTIMER;
		this.itemLaborRef = pdata;
		if(pdata.LimitShopLevel>0){
			this.isLocked = true;
			this.intOfLevelLock = pdata.LimitShopLevel;
		}
		this.isNew = pdata.IsNew;
		this.itemID = pdata.ItemId;
	}

	public void initWithItemAvatarParts(ItemAvatar adata)
	{
		this.itemType = ItemStatus.ITEMTYPE.AVATARPARTS;
		this.itemAvatarPartsRef = adata;
		if(adata.LimitShopLevel>0){
			this.isLocked = true;
			this.intOfLevelLock = adata.LimitShopLevel;
		}
		this.isNew = adata.IsNew;
		this.itemID = adata.ItemId;
	}

}
