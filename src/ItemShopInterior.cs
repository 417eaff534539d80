/// <summary>
/// A shop interior (店舗内装) the shop can be remodelled to: its size, seats, how many staff,
/// party staff (SP) and tower staff it takes, the time-limited bonus to those, level and price.
/// </summary>
public class ItemShopInterior : ItemBaseItem
{
	public ItemShopInterior(APIShopintGetShopIntList.ShopIntItem iItem)
	{
		ItemId = iItem.LayoutId;
		ItemCategory = "8";
		ItemSubCategory = iItem.SizeId;
		ItemName = iItem.Name;
		Size = iItem.SizeId;
		SeatCount = iItem.SeatNum;
		MaxLaborCount = iItem.LaborNum;
		MaxSpLaborCount = iItem.MotenashiNum;
		MaxTowerLaborCount = iItem.TowerNum;
		BonusSpLaborNum = iItem.MotenashiBonus;
		BonusStartDate = iItem.MotenashiBonusStartDate;
		BonusEndDate = iItem.MotenashiBonusEndDate;
		BonusTowerLaborNum = iItem.TowerBonus;
		TowerBonusStartDate = iItem.TowerBonusStartDate;
		TowerBonusEndDate = iItem.TowerBonusEndDate;
		Level = iItem.Level;
		Gold = iItem.GoldPrice;
		PublishedDate = iItem.PublishedDate;
	}

	// 店舗サイズ
	public string Size { get; private set; }
	public int SeatCount { get; private set; }
	public int MaxLaborCount { get; private set; }
	public int MaxSpLaborCount { get; private set; }
	public int MaxTowerLaborCount { get; private set; }

	// 期間限定の SP バイト枠、タワーバイト枠の追加
	public int BonusSpLaborNum { get; private set; }
	public long BonusStartDate { get; private set; }
	public long BonusEndDate { get; private set; }
	public int BonusTowerLaborNum { get; private set; }
	public long TowerBonusStartDate { get; private set; }
	public long TowerBonusEndDate { get; private set; }

	public int Level { get; private set; }
	public int Gold { get; private set; }
	public long PublishedDate { get; private set; }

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
