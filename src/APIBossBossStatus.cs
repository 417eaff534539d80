/// <summary>
/// boss/boss_status ボスの開催状況と遭遇中のボス取得
/// </summary>
public class APIBossBossStatus : APIBase
{
	// ボス出現期間中フラグ
	public static bool BossEnable { get; private set; }
	/// <summary>
	/// From here through HasCoopReq the values describe the boss event; from IsEncount on they
	/// describe the instance the player has met.
	/// </summary>
	public static string RBId { get; private set; }
	public static string RBEventName { get; private set; }
	public static string RBName { get; private set; }
	public static int Phase { get; private set; }
	public static long OpenDate { get; private set; }
	public static long CloseDate { get; private set; }
	public static int RBLevel { get; private set; }
	public static int GachaP { get; private set; }
	public static int ManpkPt { get; private set; }
	public static bool HasCoopReq { get; private set; }
	// 遭遇中フラグ
	public static bool IsEncount { get; private set; }
	public static string RBInsId { get; private set; }
	public static int MNZK { get; private set; }
	public static int MaxMNZK { get; private set; }
	/// <summary>
	/// A flag of its own, read among the instance values; HasCoopReq is a different value read
	/// before IsEncount.
	/// </summary>
	public static bool IsCoopReq { get; private set; }
	public static long EncountDate { get; private set; }
	public static long EscapeDate { get; private set; }

	public static APIBossBossStatus Exec(IAPIBaseEventHandler iHandler)
	{
		// No parameters go beyond the handler.
		return Create<APIBossBossStatus>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/boss_status.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// All eighteen values are read in one fixed order on every call, whether or not BossEnable or
	/// IsEncount is true, so the instance fields always hold whatever the reply carries in those
	/// places.
	/// </summary>
	protected override void process()
	{
		BossEnable = GetBoolParam();
		RBId = GetStrParam();
		RBEventName = GetStrParam();
		RBName = GetStrParam();
		Phase = GetIntParam();
		OpenDate = GetLongParam();
		CloseDate = GetLongParam();
		RBLevel = GetIntParam();
		GachaP = GetIntParam();
		ManpkPt = GetIntParam();
		HasCoopReq = GetBoolParam();
		IsEncount = GetBoolParam();
		RBInsId = GetStrParam();
		MNZK = GetIntParam();
		MaxMNZK = GetIntParam();
		IsCoopReq = GetBoolParam();
		EncountDate = GetLongParam();
		EscapeDate = GetLongParam();
	}
}
