/*
 * Holds the master data loaded from the master API replies. The item masters (soup recipes,
 * noodles, toppings, avatar parts, staff) are all added to one ItemList that is created once and
 * never cleared. Lookups go through GetItem and return the caller's default when nothing matches.
 * Every other master is held in its own list, which its SetUp replaces with a new list each time.
 * A caller that kept the old list therefore keeps the old contents.
 */
using System.Collections.Generic;

/// <summary>
/// The master data. Soup recipes (category "1"), noodles ("2"), toppings ("4"), staff ("6") and
/// avatar parts ("7") are kept in ItemList by category and sub category and looked up by
/// category and id; the other masters are kept as lists. Each SetUp takes the reply of its
/// master API.
/// </summary>
public class Master
{
	/// <summary>
	/// Every collection starts out empty, so lookups and loops work before any SetUp. No member is
	/// ever set to null afterwards.
	/// </summary>
	public Master()
	{
		ItemList = new ItemList();
		LaborSkill = new List<ItemLaborSkill>();
		LaborAbilityList = new List<ItemLaborAbility>();
		RamenNameFList = new List<ItemRamenName>();
		RamenNameRList = new List<ItemRamenName>();
		ShopTemplateRightsList = new List<ItemShopTemplateRights>();
		ShopTemplateList = new List<ItemShopTemplate>();
		ShopInteriorList = new List<ItemShopInterior>();
		ClientMissionList = new ClientMissionList();
		GachaList2 = new List<ItemGacha2>();
	}

	/// <summary>
	/// The one shared store for every item category. The item SetUps only add to it.
	/// </summary>
	public ItemList ItemList { get; private set; }

	// バイトのスキル、能力
	public List<ItemLaborSkill> LaborSkill { get; private set; }
	public List<ItemLaborAbility> LaborAbilityList { get; private set; }

	// ラーメン名の前半、後半
	public List<ItemRamenName> RamenNameFList { get; private set; }
	public List<ItemRamenName> RamenNameRList { get; private set; }

	// 店舗テンプレート権利、店舗テンプレート、店舗内装
	public List<ItemShopTemplateRights> ShopTemplateRightsList { get; private set; }
	public List<ItemShopTemplate> ShopTemplateList { get; private set; }
	public List<ItemShopInterior> ShopInteriorList { get; private set; }

	public ClientMissionList ClientMissionList { get; private set; }

	public List<ItemGacha2> GachaList2 { get; private set; }

	//------------------------------------------------------ lookup

	/// <summary>
	/// The item of the category with the id, whatever its sub category; null when not found.
	/// </summary>
	public T GetItem<T>(string iCategory, string iItemId) where T : ItemBaseItem
	{
		// The lookup and the type check against T are both done by ItemList.
		return ItemList.GetItem<T>(iCategory, iItemId);
	}

	public List<T> GetItems<T>(string iCategory, string iSubCategory) where T : ItemBaseItem
	{
		// Unlike GetItem, this filters by sub category as well as category.
		return ItemList.GetItems<T>(iCategory, iSubCategory);
	}

	public string GetItemName(string iCategory, string iItemId, string iDefault = "")
	{
		// Each getter below looks up the item the same way and falls back to iDefault when the
		// lookup gives null. For example, an unknown id makes GetItemName return "" unless a
		// default is passed.
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.ItemName : iDefault;
	}

	public string GetItemIconUrl(string iCategory, string iItemId, string iDefault = "")
	{
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.IconURL : iDefault;
	}

	public string GetItemSubCategory(string iCategory, string iItemId, string iDefault = "")
	{
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.ItemSubCategory : iDefault;
	}

	public string GetItemDescription(string iCategory, string iItemId, string iDefault = "")
	{
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.Description : iDefault;
	}

	public int GetItemRarity(string iCategory, string iItemId, int iDefault = 0)
	{
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.Rarity : iDefault;
	}

	// うまさ(食材のみ)
	public int GetUmasa(string iCategory, string iItemId, int iDefault = 0)
	{
		// Asks for ItemFood rather than ItemBaseItem, because Umasa is only read from an ItemFood.
		ItemFood item = GetItem<ItemFood>(iCategory, iItemId);
		return (item != null) ? item.Umasa : iDefault;
	}

	public long GetSellPrice(string iCategory, string iItemId, long iDefault = 0)
	{
		// The sell price is a long, while PriceGold below is an int.
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.SellPrice : iDefault;
	}

	public int GetPriceGold(string iCategory, string iItemId, int iDefault = 0)
	{
		ItemBaseItem item = GetItem<ItemBaseItem>(iCategory, iItemId);
		return (item != null) ? item.PriceGold : iDefault;
	}

	//------------------------------------------------------ set up

	public void SetUpSoupRecipe()
	{
		// Reads the static reply of the soup recipe API. ListSize sets the count, so ListItems
		// must hold at least that many entries. Calling this again adds the recipes to ItemList
		// again.
		for (int i = 0; i < APIMasterspGetSouprecipeMaster.ListSize; i++) {
			ItemList.Add(new ItemSoupRecipe(APIMasterspGetSouprecipeMaster.ListItems[i]));
		}
	}

	public void SetUpNoodle()
	{
		for (int i = 0; i < APIMasterspGetNoodleMaster.ListSize; i++) {
			ItemList.Add(new ItemNoodle(APIMasterspGetNoodleMaster.NoodleItems[i]));
		}
	}

	public void SetUpTopping()
	{
		for (int i = 0; i < APIMasterspGetToppingMaster.ListSize; i++) {
			ItemList.Add(new ItemTopping(APIMasterspGetToppingMaster.ToppingItems[i]));
		}
	}

	public void SetUpAvatar()
	{
		for (int i = 0; i < APIMasterspGetAvatarMaster.ListSize; i++) {
			ItemList.Add(new ItemAvatar(APIMasterspGetAvatarMaster.AvatarItems[i]));
		}
	}

	public void SetUpLabor()
	{
		for (int i = 0; i < APIMasterspGetLaborMaster.ListSize; i++) {
			ItemList.Add(new ItemLabor(APIMasterspGetLaborMaster.LaborItems[i]));
		}
	}

	public void SetUpLaborSkill()
	{
		// From here on, each SetUp builds a new list and then assigns it.
		LaborSkill = new List<ItemLaborSkill>();
		for (int i = 0; i < APIMasterspGetLaborSkillMaster.ListSize; i++) {
			LaborSkill.Add(new ItemLaborSkill(APIMasterspGetLaborSkillMaster.LaborSkillItems[i]));
		}
	}

	public void SetUpLaborAbility()
	{
		LaborAbilityList = new List<ItemLaborAbility>();
		// The count is taken from AbilityNum here, not from a ListSize.
		for (int i = 0; i < APIMasterspGetLaborAbilityMaster.AbilityNum; i++) {
			LaborAbilityList.Add(new ItemLaborAbility(APIMasterspGetLaborAbilityMaster.Abilitys[i]));
		}
	}

	public void SetUpRamenName()
	{
		// The first and second halves of a ramen name come from two separate lists in the same
		// reply. Each entry keeps its soup category id.
		RamenNameFList = new List<ItemRamenName>();
		for (int i = 0; i < APIMasterspGetRamenNameMaster.FListSize; i++) {
			APIMasterspGetRamenNameMaster.FListItem item = APIMasterspGetRamenNameMaster.FListItems[i];
			RamenNameFList.Add(new ItemRamenName(item.NameTxt, item.SoupCid));
		}
		RamenNameRList = new List<ItemRamenName>();
		for (int i = 0; i < APIMasterspGetRamenNameMaster.RListSize; i++) {
			APIMasterspGetRamenNameMaster.RListItem item = APIMasterspGetRamenNameMaster.RListItems[i];
			RamenNameRList.Add(new ItemRamenName(item.NameTxt, item.SoupCid));
		}
	}

	public void SetUpShopTemplateRights()
	{
		ShopTemplateRightsList = new List<ItemShopTemplateRights>();
		for (int i = 0; i < APIMasterspGetShopTemplateRightsMaster.ListSize; i++) {
			ShopTemplateRightsList.Add(new ItemShopTemplateRights(APIMasterspGetShopTemplateRightsMaster.ShopTemplateRightsItems[i]));
		}
	}

	public void SetUpShopTemplate()
	{
		ShopTemplateList = new List<ItemShopTemplate>();
		for (int i = 0; i < APIMasterspGetShopTemplate.ListSize; i++) {
			ShopTemplateList.Add(new ItemShopTemplate(APIMasterspGetShopTemplate.ShopTemplateItems[i]));
		}
	}

	/// <summary>
	/// Takes the shop interiors of the last APIShopintGetShopIntList reply; called again on each
	/// reply.
	/// </summary>
	public void SetUpShopInteriorList()
	{
		ShopInteriorList = new List<ItemShopInterior>();
		// Uses the array's own Length, so a null ShopIntItems would throw here.
		for (int i = 0; i < APIShopintGetShopIntList.ShopIntItems.Length; i++) {
			ShopInteriorList.Add(new ItemShopInterior(APIShopintGetShopIntList.ShopIntItems[i]));
		}
	}

	public void SetUpClientMission()
	{
		// Missions go into a new ClientMissionList, not into ItemList.
		ClientMissionList = new ClientMissionList();
		for (int i = 0; i < APIMasterspGetClientMissions.MissionNum; i++) {
			ClientMissionList.Add(new ItemClientMission(APIMasterspGetClientMissions.MissionItems[i]));
		}
	}

	public void SetUpGacha2()
	{
		GachaList2 = new List<ItemGacha2>();
		// GachaNum sets the count of gacha entries read from the reply.
		for (int i = 0; i < APIGacha2GetGachaList.GachaNum; i++) {
			GachaList2.Add(new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]));
		}
	}
}
