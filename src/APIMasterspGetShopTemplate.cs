/// <summary>
/// mastersp/get_shop_template テンプレート取得
/// </summary> 
public class APIMasterspGetShopTemplate : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct ShopTemplateItem
	{
		public string LayoutId;
		public string SizeId;
		public int OrderNum;
		public string Name;
		public string LayoutData;
		public int LaborNum;
		public int MotenashiNum;
		public int TowerNum;
		public int MotenashiBonus;
		public long MotenashiBonusStartDate;
		public long MotenashiBonusEndDate;
		public int TowerBonus;
		public long TowerBonusStartDate;
		public long TowerBonusEndDate;
		public int Level;
		public int PointType;
		public int GoldPrice;
		public int CoinPrice;
		public int UnlockCoin;
		public long NewestDate;
		public long PublishedDate;
	}
	/// <summary>
	/// Static, so every reader gets the last decoded reply.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string ShopTemplateHash { get; private set; }
	public static APIMasterspGetShopTemplate.ShopTemplateItem[] ShopTemplateItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetShopTemplate() : base()
	{
	}

	/// <summary>
	/// No request parameters are passed to CreateParams.
	/// </summary>
	public static APIMasterspGetShopTemplate Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetShopTemplate>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		// URLs.AddHost joins this path to the host.
		return URLs.AddHost("/ramen-game/mastersp/get_shop_template.api");
	}

	/// <summary>
	/// NeedEncoded
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// process
	/// </summary>

	protected override void process()
	{
		// result
		ListSize = GetIntParam();
		// The count read above sets the length; zero leaves an empty array and goes straight to
		// the hash.
		ShopTemplateItems = new APIMasterspGetShopTemplate.ShopTemplateItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			ShopTemplateItem temp = new ShopTemplateItem();
			// LayoutId and SizeId lead each record; every Get*Param call consumes the next value,
			// so reordering these lines would misassign fields.
			temp.LayoutId = GetStrParam();
			temp.SizeId = GetStrParam();
			temp.OrderNum = GetIntParam();
			temp.Name = GetStrParam();
			temp.LayoutData = GetStrParam();
			temp.LaborNum = GetIntParam();
			temp.MotenashiNum = GetIntParam();
			temp.TowerNum = GetIntParam();
			// Each bonus is read as an int amount followed by a long start date and a long end
			// date, first for Motenashi and then for Tower.
			temp.MotenashiBonus = GetIntParam();
			temp.MotenashiBonusStartDate = GetLongParam();
			temp.MotenashiBonusEndDate = GetLongParam();
			temp.TowerBonus = GetIntParam();
			temp.TowerBonusStartDate = GetLongParam();
			temp.TowerBonusEndDate = GetLongParam();
			temp.Level = GetIntParam();
			temp.PointType = GetIntParam();
			// PointType comes first, and then GoldPrice, CoinPrice and UnlockCoin are three
			// separate int reads.
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.UnlockCoin = GetIntParam();
			temp.NewestDate = GetLongParam();
			temp.PublishedDate = GetLongParam();

			ShopTemplateItems[i] = temp;
		}
		// Read once after all records; when ListSize is zero it is the value right after the
		// count.
		ShopTemplateHash = GetStrParam();
	}
}
