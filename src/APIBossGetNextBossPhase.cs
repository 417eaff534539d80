/// <summary>
/// boss/get_next_boss_phase 次に現れるボスの段階取得
/// </summary>
public class APIBossGetNextBossPhase : APIBase
{
	/// <summary>
	/// The one value of the reply; static, so it keeps the last answer until the next call replaces
	/// it.
	/// </summary>
	public static int NextPhase { get; private set; }

	public static APIBossGetNextBossPhase Exec(IAPIBaseEventHandler iHandler)
	{
		// No parameters go beyond the handler.
		return Create<APIBossGetNextBossPhase>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/get_next_boss_phase.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		NextPhase = GetIntParam();
	}
}
