/// <summary>
/// A shop template (店舗テンプレート): a layout of the shop with its map data, as the shop
/// preview and the level-up dialog show it.
/// </summary>
public class ItemShopTemplate : ItemBaseItem
{
	public ItemShopTemplate(APIMasterspGetShopTemplate.ShopTemplateItem iItem)
	{
		ItemId = iItem.LayoutId;
		ItemCategory = "8";
		ItemSubCategory = iItem.SizeId;
		ItemName = iItem.Name;
		LayoutData = iItem.LayoutData;
		DisplayOrder = iItem.OrderNum;
		LimitLevel = iItem.Level;
		Currency = iItem.PointType;
		PriceGold = iItem.GoldPrice;
		PriceCoin = iItem.CoinPrice;
		PublishDate = iItem.PublishedDate;
		// テンプレートはすべて改装で買える
		ShopFlag = true;
	}

	// マップの配置データ
	public string LayoutData { get; private set; }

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
