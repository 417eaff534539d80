/// <summary>
/// tower/attack タワーのボスにラーメンを出す
/// </summary>
public class APITowerAttack : APIBase
{
	// もてなしたバイト: 受注開始時の満足度と追撃
	public struct Labor
	{
		/// <summary>
		/// The three values are read per labor in this order, as whole numbers.
		/// </summary>
		public int StManzk;
		public int PursuitManzk;
		public int PursuitRate;
	}

	public static int Sales { get; private set; }
	public static int Exp { get; private set; }
	// 今回のもてなしで与えた満足度
	public static int AtkManzk { get; private set; }
	public static int Stamina { get; private set; }
	public static int MaxStamina { get; private set; }
	/// <summary>
	/// Read with GetLongParam, as are the user's exp, level and gold further down.
	/// </summary>
	public static long NextStaminaAddTime { get; private set; }
	// もてなし前の満足度
	public static int Manzk { get; private set; }
	public static int LaborNum { get; private set; }
	public static Labor[] Labors { get; private set; }
	// もてなし後の満足度
	public static int CurManzk { get; private set; }
	public static long UserBaseExp { get; private set; }
	public static long UserNextExp { get; private set; }
	public static long UserExp { get; private set; }
	public static long UserLevel { get; private set; }
	public static long CurrentGold { get; private set; }
	public static bool IsUserLvup { get; private set; }

	/// <summary>
	/// The toppings go as one comma-joined list of item ids.
	/// </summary>
	public static APITowerAttack Exec(IAPIBaseEventHandler iHandler, string iBossInsId, string iSoupId, string iNoodleId, string[] iToppingIds)
	{
		// iToppingIds is joined with "," into one value, so {"a","b"} is sent as topping_ids
		// "a,b".
		return Create<APITowerAttack>(iHandler, CreateParams(
			"boss_ins_id", iBossInsId,
			"soup_id", iSoupId,
			"noodle_id", iNoodleId,
			"topping_ids", CreateMultiValueParams(iToppingIds, ",")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/attack.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Read order: sales, exp, satisfaction given, stamina and its cap and next-add time,
		// satisfaction before, the labor list, satisfaction after, the user block and the level-up
		// flag.
		Sales = GetIntParam();
		Exp = GetIntParam();
		AtkManzk = GetIntParam();
		Stamina = GetIntParam();
		MaxStamina = GetIntParam();
		NextStaminaAddTime = GetLongParam();
		Manzk = GetIntParam();
		// LaborNum both sizes Labors and counts the triples that follow; with 0 the array is empty
		// and reading moves straight on to CurManzk.
		LaborNum = GetIntParam();
		Labors = new Labor[LaborNum];
		for (int i = 0; i < LaborNum; i++)
		{
			Labor lItem = new Labor();
			lItem.StManzk = GetIntParam();
			lItem.PursuitManzk = GetIntParam();
			lItem.PursuitRate = GetIntParam();
			Labors[i] = lItem;
		}
		// Read after the labor list, so a wrong LaborNum would misalign this and every later
		// value.
		CurManzk = GetIntParam();
		UserBaseExp = GetLongParam();
		UserNextExp = GetLongParam();
		UserExp = GetLongParam();
		UserLevel = GetLongParam();
		CurrentGold = GetLongParam();
		IsUserLvup = GetBoolParam();
	}
}
