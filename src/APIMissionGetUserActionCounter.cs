/// <summary>
/// mission/get_user_action_counter ユーザー行動カウンター取得
/// </summary>
public class APIMissionGetUserActionCounter : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public static int ShopChangeCount { get; private set; }
	/// <summary>
	/// Every counter is static and keeps its value from the last processed reply; before any reply
	/// they read as zero.
	/// </summary>
	public static int OmataseCount { get; private set; }
	public static int HelpCount { get; private set; }
	public static int EatCount { get; private set; }
	public static int PostingCount { get; private set; }
	public static int FriendBattleCount { get; private set; }
	public static int SellCount { get; private set; }
	public static int RamenCompleteCount { get; private set; }
	public static int SoupCompleteCount { get; private set; }
	public static int StoryBattleCount { get; private set; }
	public static int PresentCount { get; private set; }
	public static int PaidGold { get; private set; }
	public static int TotalEarnings { get; private set; }
	public static int SoupRecipeCount { get; private set; }
	public static int NoodleCount { get; private set; }
	public static int SoupCount { get; private set; }
	public static int ToppingCount { get; private set; }
	public static int MeatToppingCount { get; private set; }
	public static int FishToppingCount { get; private set; }
	public static int VegetableToppingCount { get; private set; }
	public static int SpiceToppingCount { get; private set; }
	public static int SeasoningToppingCount { get; private set; }
	public static int InvitedCount { get; private set; }
	public static int InvitedSuccessCount { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMissionGetUserActionCounter() : base()
	{
	}

	/// <summary>
	/// cid is sent as given, while pnum and rnum are turned into decimal strings before they join
	/// the parameter list.
	/// </summary>
	public static APIMissionGetUserActionCounter Exec(APIBase.IAPIBaseEventHandler iHandler, string cid, int pnum, int rnum)
	{
		// The array alternates key and value; for cid "abc", pnum 3 and rnum 10 it is { "cid",
		// "abc", "pnum", "3", "rnum", "10" }.
		return Create<APIMissionGetUserActionCounter>(iHandler, CreateParams(new string[] { "cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString() }));
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		// The endpoint path sits under the mission group and is joined to the host by
		// URLs.AddHost.
		return URLs.AddHost("/ramen-game/mission/get_user_action_counter.api");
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
		ShopChangeCount = GetIntParam();
		// The reply is a flat run of 24 ints, and each reader call takes the next one, so these
		// assignments must stay in the order the server sends.
		OmataseCount = GetIntParam();
		HelpCount = GetIntParam();
		EatCount = GetIntParam();
		PostingCount = GetIntParam();
		FriendBattleCount = GetIntParam();
		SellCount = GetIntParam();
		RamenCompleteCount = GetIntParam();
		SoupCompleteCount = GetIntParam();
		StoryBattleCount = GetIntParam();
		PresentCount = GetIntParam();
		// PaidGold and TotalEarnings are read as int like the rest, so their range is that of int.
		PaidGold = GetIntParam();
		TotalEarnings = GetIntParam();
		SoupRecipeCount = GetIntParam();
		NoodleCount = GetIntParam();
		SoupCount = GetIntParam();
		ToppingCount = GetIntParam();
		// The topping total comes before the five per-kind counts: meat, fish, vegetable, spice
		// and seasoning.
		MeatToppingCount = GetIntParam();
		FishToppingCount = GetIntParam();
		VegetableToppingCount = GetIntParam();
		SpiceToppingCount = GetIntParam();
		SeasoningToppingCount = GetIntParam();
		InvitedCount = GetIntParam();
		// The last value read; no hash or list follows it.
		InvitedSuccessCount = GetIntParam();
	}
}
