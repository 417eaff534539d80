/// <summary>
/// mastersp/get_topping_master トッピングマスター取得
/// </summary>
public class APIMasterspGetToppingMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct ToppingItem
	{
		public string ItemId;
		public string TypeId;
		public string CategoryId;
		public string ItemName;
		public string ItemKana;
		public string Description;
		public int Rarity;
		public int Meat;
		public int Seafood;
		public int Vegetable;
		public int Fat;
		public int Rich;
		public int Punch;
		public int SellPrice;
		public int PriceType;
		public int GoldPrice;
		public int CoinPrice;
		public int AddPrice;
		public bool IsSale;
		public int SalePrice;
		public int Level;
		public int PresentLevel;
		public bool PresentFlag;
		public bool ShopFlag;
		public bool IsSynthIn;
		public int DictNo;
		public long PublishDate;
	}
	/// <summary>
	/// These static fields hold the most recently decoded topping master for every caller.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string ToppingHash { get; private set; }
	public static APIMasterspGetToppingMaster.ToppingItem[] ToppingItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetToppingMaster() : base()
	{
	}

	/// <summary>
	/// Builds the request from the given handler and an empty CreateParams call.
	/// </summary>
	public static APIMasterspGetToppingMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetToppingMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_topping_master.api");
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
		// Zero gives an empty array; a negative count throws OverflowException during allocation.
		ToppingItems = new APIMasterspGetToppingMaster.ToppingItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			ToppingItem temp = new ToppingItem();
			// Six string reads open each record, followed by the taste ints; the order matches the
			// field order of the reply.
			temp.ItemId = GetStrParam();
			temp.TypeId = GetStrParam();
			temp.CategoryId = GetStrParam();
			temp.ItemName = GetStrParam();
			temp.ItemKana = GetStrParam();
			temp.Description = GetStrParam();
			temp.Rarity = GetIntParam();
			temp.Meat = GetIntParam();
			temp.Seafood = GetIntParam();
			temp.Vegetable = GetIntParam();
			temp.Fat = GetIntParam();
			temp.Rich = GetIntParam();
			temp.Punch = GetIntParam();
			temp.SellPrice = GetIntParam();
			temp.PriceType = GetIntParam();
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.AddPrice = GetIntParam();
			// IsSale is a bool read directly before SalePrice, and the pair sits between AddPrice
			// and Level.
			temp.IsSale = GetBoolParam();
			temp.SalePrice = GetIntParam();
			temp.Level = GetIntParam();
			temp.PresentLevel = GetIntParam();
			// Three flags in a row share GetBoolParam, so their order alone decides which field
			// gets which value.
			temp.PresentFlag = GetBoolParam();
			temp.ShopFlag = GetBoolParam();
			temp.IsSynthIn = GetBoolParam();
			temp.DictNo = GetIntParam();
			// PublishDate is the last value of each record and the only long among them.
			temp.PublishDate = GetLongParam();

			ToppingItems[i] = temp;
		}
		// Read after the loop, so with a count of zero it directly follows the count.
		ToppingHash = GetStrParam();
	}
}
