/*
 * Lightweight record for one gacha entry. The constructor turns a type code string and an item id
 * into a single typed reference looked up in master data. The item cell and the root then pick
 * behaviour by checking which reference is non-null.
 */
using UnityEngine;

public class RamenGachaContentItemSkelton
{
	public ItemStatus.ITEMTYPE itemType;
	public string itemID;
	public ItemSoupRecipe itemSoupRecepiDataRef;
	public ItemSoupRecipe itemSoupKanseiDataRef;
	public ItemTopping itemToppingDataRef;
	public ItemNoodle itemNoodleDataRef;
	public ItemLabor itemLaborRef;
	public ItemAvatar itemAvatarPartsRef;
	public ItemShopTemplateRights itemShopTemplateRightsRef;
	
	public RamenGachaContentItemSkelton(string type,string itemid)
	{
		// Codes other than 1, 2, 3, 4, 6, 7 and 8 leave every reference null, so the cell shows
		// only its reset state and selecting it opens no dialog.
		switch(type){
		case "1":
			itemSoupRecepiDataRef = StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>("1", itemid);
			break;
		case "3":
			itemSoupKanseiDataRef = StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>("1", itemid);
			break;
		case "4":
			itemToppingDataRef = StatusAccessor.Status.Master.GetItem<ItemTopping>("4", itemid);
			break;
		case "2":
			itemNoodleDataRef = StatusAccessor.Status.Master.GetItem<ItemNoodle>("2", itemid);
			break;
		case "6":
			itemLaborRef = StatusAccessor.Status.Master.GetItem<ItemLabor>("6", itemid);
			break;
		case "7":
			itemAvatarPartsRef = StatusAccessor.Status.Master.GetItem<ItemAvatar>("7", itemid);
			break;
		case "8":
			// Found by linear search on ItemId; Find yields null when no entry matches.
			ItemShopTemplateRights shopTemplateRightsData = StatusAccessor.Status.Master.ShopTemplateRightsList.Find(	
					delegate(ItemShopTemplateRights item)
					{
						return item.ItemId == itemid;
					}
				);
			itemShopTemplateRightsRef = shopTemplateRightsData;
			break;
		}
		
	}
	
	public string getTextureURL()
	{
		return "http://www.google.com/";
	}
	
	public void destroy()
	{
	}
}
