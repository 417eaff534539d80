/// <summary>
/// mastersp/get_souprecipe_master スープレシピマスター取得
/// </summary>
public class APIMasterspGetSouprecipeMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct ListItem
	{
		public string ItemId;
		public string TypeId;
		public string CategoryId;
		public string ItemName;
		public string ItemKana;
		public string Description;
		public int Rarity;
		public int Duranility;
		public int Meat;
		public int Seafood;
		public int Vegetable;
		public int Fat;
		public int Rich;
		public int Punch;
		public int Stock;
		public int Cost;
		public long CreateTime;
		public int SellPrice;
		public int PriceType;
		public int GoldPrice;
		public int CoinPrice;
		public int Level;
		public int PresentLevel;
		public bool PresentFlag;
		public bool ShopFlag;
		public bool IsSynthIn;
		public int DictNo;
		public long PublishDate;
	}
	/// <summary>
	/// Static result state, replaced each time process runs.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string SoupHash { get; private set; }
	/// <summary>
	/// ListItems keeps the order of the reply; nothing here sorts it or looks it up by ItemId.
	/// </summary>
	public static APIMasterspGetSouprecipeMaster.ListItem[] ListItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetSouprecipeMaster() : base()
	{
	}

	/// <summary>
	/// Only the handler is needed; CreateParams receives nothing.
	/// </summary>
	public static APIMasterspGetSouprecipeMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetSouprecipeMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_souprecipe_master.api");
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
		// The length comes from the reply count; zero means no records, but SoupHash is still
		// read.
		ListItems = new APIMasterspGetSouprecipeMaster.ListItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			ListItem temp = new ListItem();

			// The field order must follow the reply exactly, since each reader takes the next
			// value.
			temp.ItemId = GetStrParam();
			temp.TypeId = GetStrParam();
			temp.CategoryId = GetStrParam();
			temp.ItemName = GetStrParam();
			temp.ItemKana = GetStrParam();
			temp.Description = GetStrParam();
			temp.Rarity = GetIntParam();
			temp.Duranility = GetIntParam();
			// The six taste values Meat, Seafood, Vegetable, Fat, Rich and Punch are consecutive
			// int reads, so any reordering silently swaps them.
			temp.Meat = GetIntParam();
			temp.Seafood = GetIntParam();
			temp.Vegetable = GetIntParam();
			temp.Fat = GetIntParam();
			temp.Rich = GetIntParam();
			temp.Punch = GetIntParam();
			temp.Stock = GetIntParam();
			temp.Cost = GetIntParam();
			// CreateTime is read as a long between Cost and SellPrice.
			temp.CreateTime = GetLongParam();
			temp.SellPrice = GetIntParam();
			temp.PriceType = GetIntParam();
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.Level = GetIntParam();
			temp.PresentLevel = GetIntParam();
			// PresentFlag, ShopFlag and IsSynthIn are three booleans in a row.
			temp.PresentFlag = GetBoolParam();
			temp.ShopFlag = GetBoolParam();
			temp.IsSynthIn = GetBoolParam();
			temp.DictNo = GetIntParam();
			temp.PublishDate = GetLongParam();

			// Stored by value into the array.
			ListItems[i] = temp;
		}
		// The final value of the reply, read after all records.
		SoupHash = GetStrParam();
	}
}
