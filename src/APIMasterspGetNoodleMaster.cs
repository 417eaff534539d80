/// <summary>
/// mastersp/get_noodle_master 麺マスター取得
/// </summary>
public class APIMasterspGetNoodleMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct NoodleItem
	{

		public string ItemId;
		public string TypeId;
		public string CategoryId;
		public string ItemName;
		public string ItemKana;
		public string Description;
		public int Rarity;
		public int Vegetable;
		public int SellPrice;
		public int PriceType;
		public int GoldPrice;
		public int CoinPrice;
		public int AddPrice;
		public int Level;
		public int PresentLevel;
		public bool PresentFlag;
		public bool ShopFlag;
		public bool IsSynthIn;
		public int DictNo;
		public long PublishDate;

	}
	/// <summary>
	/// Static results shared across instances; they hold the latest reply until the next one is
	/// processed.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string NoodleHash { get; private set; }
	public static APIMasterspGetNoodleMaster.NoodleItem[] NoodleItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetNoodleMaster() : base()
	{
	}

	/// <summary>
	/// Needs only the handler; CreateParams is called without key/value pairs.
	/// </summary>
	public static APIMasterspGetNoodleMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetNoodleMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_noodle_master.api");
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
		// A count of zero gives an empty array, and NoodleHash is still read; a negative count
		// throws OverflowException here.
		NoodleItems = new APIMasterspGetNoodleMaster.NoodleItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			NoodleItem temp = new NoodleItem();
			// Six strings come first, then the numeric and flag fields; each read consumes the
			// next reply value, so the order here is the order in the reply.
			temp.ItemId = GetStrParam();
			temp.TypeId = GetStrParam();
			temp.CategoryId = GetStrParam();
			temp.ItemName = GetStrParam();
			temp.ItemKana = GetStrParam();
			temp.Description = GetStrParam();
			temp.Rarity = GetIntParam();
			temp.Vegetable = GetIntParam();
			temp.SellPrice = GetIntParam();
			temp.PriceType = GetIntParam();
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.AddPrice = GetIntParam();
			temp.Level = GetIntParam();
			temp.PresentLevel = GetIntParam();
			// Three booleans come in a row: PresentFlag, ShopFlag and IsSynthIn. Swapping two of
			// these lines would silently swap their values, since all three use the same reader.
			temp.PresentFlag = GetBoolParam();
			temp.ShopFlag = GetBoolParam();
			temp.IsSynthIn = GetBoolParam();
			temp.DictNo = GetIntParam();
			temp.PublishDate = GetLongParam();

			// Stored by value, so later changes to temp would not reach the array.
			NoodleItems[i] = temp;
		}
		// The last value in the reply, after every record.
		NoodleHash = GetStrParam();
	}
}
