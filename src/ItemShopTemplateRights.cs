/// <summary>
/// The right to a shop template (ハウス、category "8"), as the shop and presents hand it out.
/// </summary>
public class ItemShopTemplateRights : ItemBaseItem
{
	public ItemShopTemplateRights(APIMasterspGetShopTemplateRightsMaster.ShopTemplateRightsItem iItem)
	{
		ItemId = iItem.ItemId;
		ItemCategory = iItem.TypeId;
		ItemSubCategory = iItem.CategoryId;
		ItemName = iItem.ItemName;
		Description = iItem.Description;
		Rarity = iItem.Rarity;
		Currency = iItem.PriceType;
		PriceGold = iItem.GoldPrice;
		PriceCoin = iItem.CoinPrice;
		LimitLevel = iItem.Level;
	}

	public override string IconURL
	{
		get {
			if (string.IsNullOrEmpty(_iconURL)) {
				_iconURL = URLs.ResURL + "imagedata/icon/item/" + ItemCategory + "/" + Id + ".png";
			}
			return _iconURL;
		}
	}
}
