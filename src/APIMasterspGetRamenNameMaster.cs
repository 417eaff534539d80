/// <summary>
/// mastersp/get_ramen_name_master ラーメン名マスター取得
/// </summary>
public class APIMasterspGetRamenNameMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct FListItem
	{
		public string NameTxt;
		public string SoupCid;
	}
	public struct RListItem
	{
		public string NameTxt;
		public string SoupCid;
	}
	/// <summary>
	/// The reply holds two independent lists, each with its own count, plus one hash that covers
	/// both.
	/// </summary>
	public static int FListSize { get; private set; }
	public static int RListSize { get; private set; }
	public static string RamenNameHash { get; private set; }
	public static APIMasterspGetRamenNameMaster.FListItem[] FListItems { get; private set; }
	/// <summary>
	/// FListItem and RListItem have the same fields but are separate types, so the two arrays
	/// cannot be assigned to each other.
	/// </summary>
	public static APIMasterspGetRamenNameMaster.RListItem[] RListItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetRamenNameMaster() : base()
	{
	}

	public static APIMasterspGetRamenNameMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetRamenNameMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_ramen_name_master.api");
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
		FListSize = GetIntParam();
		// The F list is read completely first; its count decides how many string pairs are taken
		// before the R count.
		FListItems = new APIMasterspGetRamenNameMaster.FListItem[FListSize];
		for (int i = 0; i < FListSize; i++)
		{
			FListItem temp = new FListItem();
			// Each item is two strings, in NameTxt then SoupCid order.
			temp.NameTxt = GetStrParam();
			temp.SoupCid = GetStrParam();
			FListItems[i] = temp;
		}
		// The R count sits right after the last F pair; for example, with FListSize 2 it is the
		// value after four strings.
		RListSize = GetIntParam();
		RListItems = new APIMasterspGetRamenNameMaster.RListItem[RListSize];
		for (int i = 0; i < RListSize; i++)
		{
			RListItem temp = new RListItem();
			temp.NameTxt = GetStrParam();
			temp.SoupCid = GetStrParam();
			RListItems[i] = temp;
		}
		// One hash follows both lists and is read even if both counts are zero.
		RamenNameHash = GetStrParam();
	}
}
