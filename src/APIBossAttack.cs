/// <summary>
/// boss/attack スペシャルゲストにラーメンを出す(おもてなし)
/// </summary>
public class APIBossAttack : APIBase
{
	// もてなしたバイト: 受注開始時の満足度と追撃
	public struct LaborItem
	{
		/// <summary>
		/// Three values per staff member, read in this order inside process's loop.
		/// </summary>
		public int StMNZK;
		public int PursuitMnzk;
		public int PursuitRate;
	}

	/// <summary>
	/// Sales and Exp are the first two values of the reply.
	/// </summary>
	public static int Sales { get; private set; }
	public static int Exp { get; private set; }
	// 今回のもてなしで与えた満足度
	public static int AtkMnzk { get; private set; }
	public static int Stamina { get; private set; }
	public static int MaxStamina { get; private set; }
	/// <summary>
	/// Read as a long right after MaxStamina.
	/// </summary>
	public static long NextStaminaAdTime { get; private set; }
	// もてなし前の満足度
	public static int MNZK { get; private set; }
	/// <summary>
	/// Both sizes LaborItems and bounds its loop, so LaborItems.Length equals it after process.
	/// </summary>
	public static int LaborNum { get; private set; }
	public static LaborItem[] LaborItems { get; private set; }
	// もてなし後の満足度
	public static int CurMnzk { get; private set; }
	public static long UserBaseExp { get; private set; }
	public static long UserNextExp { get; private set; }
	public static long UserExp { get; private set; }
	public static long UserLevel { get; private set; }
	public static long ShopBaseExp { get; private set; }
	public static long ShopNextExp { get; private set; }
	public static long ShopExp { get; private set; }
	public static long ShopLevel { get; private set; }
	public static long CurrentGold { get; private set; }
	public static bool IsUserLvup { get; private set; }

	/// <summary>
	/// The toppings go as one comma-joined list of item ids.
	/// </summary>
	public static APIBossAttack Exec(IAPIBaseEventHandler iHandler, string iEncRId, string iRBInsId, string iSoupId, string iNoodleId, string[] iToppingIds)
	{
		// enc_rid and rb_ins_id are the same pair that APIBossBossInsInfo and APIBossRecvPrize
		// send to name one boss instance.
		return Create<APIBossAttack>(iHandler, CreateParams(
			"enc_rid", iEncRId,
			"rb_ins_id", iRBInsId,
			"soup_id", iSoupId,
			"noodle_id", iNoodleId,
			"topping_ids", CreateMultiValueParams(iToppingIds, ",")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/attack.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Fixed fields come first, then the variable-length staff list, then a fixed tail; because the
	/// list sits in the middle, a wrong LaborNum shifts every value from CurMnzk on.
	/// </summary>
	protected override void process()
	{
		Sales = GetIntParam();
		Exp = GetIntParam();
		AtkMnzk = GetIntParam();
		Stamina = GetIntParam();
		MaxStamina = GetIntParam();
		NextStaminaAdTime = GetLongParam();
		MNZK = GetIntParam();
		LaborNum = GetIntParam();
		LaborItems = new LaborItem[LaborNum];
		for (int i = 0; i < LaborNum; i++)
		{
			LaborItem lItem = new LaborItem();
			lItem.StMNZK = GetIntParam();
			lItem.PursuitMnzk = GetIntParam();
			lItem.PursuitRate = GetIntParam();
			LaborItems[i] = lItem;
		}
		// Read after the staff list; with MNZK it gives satisfaction before and after this
		// serving.
		CurMnzk = GetIntParam();
		// The player's experience comes as base, next, current and level, then the shop's in the
		// same four, all as longs.
		UserBaseExp = GetLongParam();
		UserNextExp = GetLongParam();
		UserExp = GetLongParam();
		UserLevel = GetLongParam();
		ShopBaseExp = GetLongParam();
		ShopNextExp = GetLongParam();
		ShopExp = GetLongParam();
		ShopLevel = GetLongParam();
		CurrentGold = GetLongParam();
		// The last value of the reply.
		IsUserLvup = GetBoolParam();
	}
}
