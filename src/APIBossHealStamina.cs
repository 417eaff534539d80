/// <summary>
/// boss/heal_stamina にんにくを使ってスタミナを回復する
/// </summary>
public class APIBossHealStamina : APIBase
{
	// 残りのにんにく数
	public static int Num { get; private set; }
	public static int Stamina { get; private set; }
	public static int MaxStamina { get; private set; }
	public static long NextStaminaAddTime { get; private set; }

	public static APIBossHealStamina Exec(IAPIBaseEventHandler iHandler, int iNum)
	{
		// iNum goes as decimal text, e.g. 2 becomes "2".
		return Create<APIBossHealStamina>(iHandler, CreateParams("num", iNum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/heal_stamina.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Num comes first, then stamina, its maximum and the next add time as a long; each
		// replaces the value from the last call.
		Num = GetIntParam();
		Stamina = GetIntParam();
		MaxStamina = GetIntParam();
		NextStaminaAddTime = GetLongParam();
	}
}
