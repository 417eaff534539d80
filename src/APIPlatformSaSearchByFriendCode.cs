/// <summary>
/// platform/sa_search_by_friend_code 友達IDでユーザー検索。An unknown code comes back as an error
/// result.
/// </summary>
public class APIPlatformSaSearchByFriendCode : APIBase
{
	/// <summary>
	/// These static values stay as the last successful search left them until another reply of this
	/// class is parsed.
	/// </summary>
	public static string UserRId { get; private set; }
	public static string MUId { get; private set; }
	public static string NickName { get; private set; }
	public static int UserLevel { get; private set; }
	public static string ShopName { get; private set; }
	// 最終アクセス日時(ミリ秒)
	public static long LastAccess { get; private set; }

	public static APIPlatformSaSearchByFriendCode Exec(IAPIBaseEventHandler iHandler, string friend_code)
	{
		return Create<APIPlatformSaSearchByFriendCode>(iHandler, CreateParams("friend_code", friend_code));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_search_by_friend_code.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Six values are read in this fixed order, mixing string, int and long reads; swapping any
		// two would misread every value after them.
		UserRId = GetStrParam();
		MUId = GetStrParam();
		NickName = GetStrParam();
		UserLevel = GetIntParam();
		ShopName = GetStrParam();
		LastAccess = GetLongParam();
	}
}
