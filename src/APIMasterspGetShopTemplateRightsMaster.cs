/// <summary>
/// mastersp/get_shop_template_rights_master テンプレート権利マスター取得
/// </summary>
public class APIMasterspGetShopTemplateRightsMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct ShopTemplateRightsItem
	{
		public string ItemId;
		public string TypeId;
		public string CategoryId;
		public string ItemName;
		public string Description;
		public int Rarity;
		public int PriceType;
		public int GoldPrice;
		public int CoinPrice;
		public int Level;
		public int Price;
		public int LaborNum;
	}
	/// <summary>
	/// Every processed reply overwrites these, and all callers share them.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string ShopTemplateRightsHash { get; private set; }
	public static APIMasterspGetShopTemplateRightsMaster.ShopTemplateRightsItem[] ShopTemplateRightsItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetShopTemplateRightsMaster() : base()
	{
	}

	/// <summary>
	/// Sends no key/value pairs; only the handler is supplied.
	/// </summary>
	public static APIMasterspGetShopTemplateRightsMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetShopTemplateRightsMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_shop_template_rights_master.api");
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
		// A zero count gives an empty array; a negative one throws OverflowException.
		ShopTemplateRightsItems = new APIMasterspGetShopTemplateRightsMaster.ShopTemplateRightsItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			ShopTemplateRightsItem temp = new ShopTemplateRightsItem();
			// Each record starts with five strings, from ItemId through Description, followed by
			// seven ints.
			temp.ItemId = GetStrParam();
			temp.TypeId = GetStrParam();
			temp.CategoryId = GetStrParam();
			temp.ItemName = GetStrParam();
			temp.Description = GetStrParam();
			temp.Rarity = GetIntParam();
			temp.PriceType = GetIntParam();
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.Level = GetIntParam();
			// Price is a separate read from GoldPrice and CoinPrice and comes after Level, so each
			// of the three holds its own value.
			temp.Price = GetIntParam();
			temp.LaborNum = GetIntParam();
			// The struct is copied into the array, so each slot keeps its own values.
			ShopTemplateRightsItems[i] = temp;
		}
		// The hash follows the last record; a count that disagrees with the records sent moves
		// this read onto item data.
		ShopTemplateRightsHash = GetStrParam();
	}
}
