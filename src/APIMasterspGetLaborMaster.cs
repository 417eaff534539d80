/// <summary>
/// mastersp/get_labor_master 労働力マスター取得
/// </summary> 
public class APIMasterspGetLaborMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct LaborItem
	{
		public string ItemId;
		public string TypeId;
		public string ItemName;
		public string Description;
		public int Ability;
		public int Cheer;
		public int Motenashi;
		public int Delivery;
		public string Body;
		public int Rarity;
		public int PriceType;
		public int GoldPrice;
		public int CoinPrice;
		public int Level;
		public long SupStartDate;
		public long SupEndDate;
		public string[] SameCharIds;
		public string[] Skills;
		public string Opt;
		public long PublishDate;
	}
	/// <summary>
	/// These are static, so every instance and caller sees the arrays and hash from the most
	/// recently decoded reply; until a reply is processed they keep their default values.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string LaborHash { get; private set; }
	public static APIMasterspGetLaborMaster.LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetLaborMaster() : base()
	{
	}

	/// <summary>
	/// Passes no arguments to CreateParams, unlike requests that send key/value pairs.
	/// </summary>
	public static APIMasterspGetLaborMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetLaborMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_labor_master.api");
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
		// The length comes straight from the reply; zero gives an empty array, and a negative
		// count throws OverflowException.
		LaborItems = new APIMasterspGetLaborMaster.LaborItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			LaborItem temp = new LaborItem();
			temp.ItemId = GetStrParam();
			temp.TypeId = GetStrParam();
			temp.ItemName = GetStrParam();
			temp.Description = GetStrParam();
			temp.Ability = GetIntParam();
			temp.Cheer = GetIntParam();
			temp.Motenashi = GetIntParam();
			temp.Delivery = GetIntParam();
			temp.Body = GetStrParam();
			temp.Rarity = GetIntParam();
			temp.PriceType = GetIntParam();
			temp.GoldPrice = GetIntParam();
			temp.CoinPrice = GetIntParam();
			temp.Level = GetIntParam();
			temp.SupStartDate = GetLongParam();
			temp.SupEndDate = GetLongParam();
			// SameCharIds and Skills each come from one value split on commas, so a record can
			// hold a varying number of ids while using a fixed number of reads.
			temp.SameCharIds = GetArrayParam(",");
			temp.Skills = GetArrayParam(",");
			temp.Opt = GetStrParam();
			temp.PublishDate = GetLongParam();

			// LaborItem is a struct, so the array slot receives a copy of temp once every field is
			// set.
			LaborItems[i] = temp;
		}
		// The hash follows the last record and is still read when ListSize is zero.
		LaborHash = GetStrParam();
	}
}
