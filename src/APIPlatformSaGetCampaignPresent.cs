/// <summary>
/// platform/sa_get_campaign_present キャンペーンコードのプレゼント受け取り。Result 942 means the code
/// was already used, 943 that it is invalid.
/// </summary>
public class APIPlatformSaGetCampaignPresent : APIBase
{
	/// <summary>
	/// A single present per code: a type, an item ID and a count, plus a message string.
	/// </summary>
	public static string TypeId { get; private set; }
	public static string ItemId { get; private set; }
	public static int Num { get; private set; }
	public static string Message { get; private set; }

	public static APIPlatformSaGetCampaignPresent Exec(IAPIBaseEventHandler iHandler, string code)
	{
		// The code is sent as the single code parameter, with no conversion.
		return Create<APIPlatformSaGetCampaignPresent>(iHandler, CreateParams("code", code));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_get_campaign_present.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Four values are read in fixed order, with the message last, after the count.
		TypeId = GetStrParam();
		ItemId = GetStrParam();
		Num = GetIntParam();
		Message = GetStrParam();
	}
}
