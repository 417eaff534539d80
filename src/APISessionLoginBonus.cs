/// <summary>
/// session/login_bonus ログインボーナス取得
/// </summary>
public class APISessionLoginBonus : APIBase
{
	/// <summary>
	/// 1日分のボーナス
	/// </summary>
	public struct LoginBonus
	{
		/// <summary>
		/// One day of bonus: whether it was taken, and the type, item and amount it gives.
		/// </summary>
		public bool IsReceived;
		public string TypeId;
		public string ItemId;
		public int Num;
	}

	// 本日初めてのログインか
	public static bool IsFirstLogin { get; private set; }
	// 通算ログイン日数
	public static int TotalLogin { get; private set; }
	/// <summary>
	/// Filled by the first readBonuses call, before the special-bonus fields.
	/// </summary>
	public static LoginBonus[] LoginBonuss { get; private set; }
	// 特別ボーナス
	public static bool IsReached { get; private set; }
	/// <summary>
	/// These are read whether or not IsReached is true, so the reply carries them in either case.
	/// </summary>
	public static string SpecialTypeId { get; private set; }
	public static string SpecialItemId { get; private set; }
	public static int SpecialNum { get; private set; }
	// 次の特別ボーナス
	public static bool ExistNextBonus { get; private set; }
	public static string NextTypeId { get; private set; }
	public static string NextItemId { get; private set; }
	public static int NextNum { get; private set; }
	/// <summary>
	/// UntilNextBonus follows the next bonus's type, item and amount.
	/// </summary>
	public static int UntilNextBonus { get; private set; }
	// 初心者ボーナス
	public static LoginBonus[] BeginnerLoginBonuss { get; private set; }
	/// <summary>
	/// Read just after the beginner list, as a long.
	/// </summary>
	public static long EndDateOfBeginner { get; private set; }
	// イベントボーナス("0"でなし)
	public static string EventTypeId { get; private set; }
	public static string EventItemId { get; private set; }
	public static int EventNum { get; private set; }

	public static APISessionLoginBonus Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APISessionLoginBonus>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/session/login_bonus.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Each bonus list is a count followed by its days.
	/// </summary>
	protected override void process()
	{
		IsFirstLogin = GetBoolParam();
		TotalLogin = GetIntParam();
		// readBonuses consumes a count and that many days, so after it the next value is
		// IsReached; the two readBonuses calls must stay at these points in the sequence.
		LoginBonuss = readBonuses();
		IsReached = GetBoolParam();
		SpecialTypeId = GetStrParam();
		SpecialItemId = GetStrParam();
		SpecialNum = GetIntParam();
		ExistNextBonus = GetBoolParam();
		NextTypeId = GetStrParam();
		NextItemId = GetStrParam();
		NextNum = GetIntParam();
		UntilNextBonus = GetIntParam();
		// The second list uses the same layout as the first and is read through the same helper.
		BeginnerLoginBonuss = readBonuses();
		EndDateOfBeginner = GetLongParam();
		EventTypeId = GetStrParam();
		EventItemId = GetStrParam();
		EventNum = GetIntParam();
	}

	/// <summary>
	/// Reads a count and then four values per day, returning a new array each time; a count of 0
	/// returns an empty array and reads nothing more.
	/// </summary>
	private LoginBonus[] readBonuses()
	{
		int lCount = GetIntParam();
		LoginBonus[] lBonuses = new LoginBonus[lCount];
		for (int i = 0; i < lCount; i++)
		{
			LoginBonus lBonus = new LoginBonus();
			lBonus.IsReceived = GetBoolParam();
			lBonus.TypeId = GetStrParam();
			lBonus.ItemId = GetStrParam();
			lBonus.Num = GetIntParam();
			lBonuses[i] = lBonus;
		}
		// The caller assigns the result, so the daily and beginner lists never share an array.
		return lBonuses;
	}
}
