/// <summary>
/// delivery/delivery_result 出前結果取得
/// </summary>
public class APIDeliveryDeliveryResult : APIBase
{
	/// <summary>
	/// 獲得スキル
	/// </summary>
	public struct SkillItem
	{
		public string SkillId;
	}

	/// <summary>
	/// 報酬
	/// </summary>
	public struct RewardItem
	{
		public string TypeId;
		public string ItemId;
		public int Num;
	}

	private static bool isJackpot;

	public static bool IsSuccess { get; private set; }
	public static string ResultText { get; private set; }
	public static string SuccessText { get; private set; }
	public static long Sales { get; private set; }
	public static long Exp { get; private set; }
	public static SkillItem[] SkillLists { get; private set; }
	public static RewardItem[] RewardLists { get; private set; }
	public static int UserLevel { get; private set; }
	public static long UserExp { get; private set; }
	public static long UserBaseExp { get; private set; }
	public static long UserNextExp { get; private set; }
	// The screens clear this once they have run the level-up slot check.
	public static bool IsUserLvUp { get; set; }

	public static APIDeliveryDeliveryResult Exec(IAPIBaseEventHandler iHandler, string iDeliveryId)
	{
		return Create<APIDeliveryDeliveryResult>(iHandler, CreateParams("delivery_id", iDeliveryId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/delivery/delivery_result.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	// 大成功
	public static bool GetIsJackpot()
	{
		return isJackpot;
	}

	/// <summary>
	/// Outcome and texts, sales and exp earned, the skill and reward lists (each a count and its
	/// items), then the user's level and exp after the delivery.
	/// </summary>
	protected override void process()
	{
		IsSuccess = GetBoolParam();
		isJackpot = GetBoolParam();
		ResultText = GetStrParam();
		SuccessText = GetStrParam();
		Sales = GetLongParam();
		Exp = GetLongParam();
		SkillLists = new SkillItem[GetIntParam()];
		for (int i = 0; i < SkillLists.Length; i++)
		{
			SkillLists[i].SkillId = GetStrParam();
		}
		RewardLists = new RewardItem[GetIntParam()];
		for (int i = 0; i < RewardLists.Length; i++)
		{
			RewardLists[i].TypeId = GetStrParam();
			RewardLists[i].ItemId = GetStrParam();
			RewardLists[i].Num = GetIntParam();
		}
		UserLevel = GetIntParam();
		UserExp = GetLongParam();
		UserBaseExp = GetLongParam();
		UserNextExp = GetLongParam();
		IsUserLvUp = GetBoolParam();
	}
}
