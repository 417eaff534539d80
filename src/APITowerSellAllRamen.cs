/// <summary>
/// tower/sell_all_ramen 塔に出しているラーメンをラコインで全て売り切る。返りは
/// APISellAllRamen と同じ項目(ユーザーのゴールド、経験値、レベル)で、その後に売却後のラコイン。
/// </summary>
public class APITowerSellAllRamen : APISellAllRamen
{
	/// <summary>
	/// Static, so the latest sale's value replaces the previous one.
	/// </summary>
	public static int Racoin { get; private set; }

	public static APITowerSellAllRamen Exec(IAPIBaseEventHandler iHandler)
	{
		// Created as this class, so this process override runs on the reply.
		return Create<APITowerSellAllRamen>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/sell_all_ramen.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// base.process reads APISellAllRamen's fields first; Racoin comes last in the reply, so it
		// must be read after them.
		base.process();
		Racoin = GetIntParam();
	}
}
