/// <summary>
/// Asks, with an empty parameter set, for the ramen count and sale price of a sell-all check,
/// reading those two ints in that order into static properties.
/// </summary>
public class APITowerCheckToSellAll : APIBase
{
	protected override string GetUrl() { return URLs.AddHost("/ramen-game/tower/check_to_sell_all_ramen.api"); }

	protected override bool NeedEncoded()
	{
		return false;
	}

	/** ラーメン数 */
	public static int RamenNum { get; private set; }

	/** 売却価格 */
	public static int Price { get; private set; }

	public static APITowerCheckToSellAll Exec(IAPIBaseEventHandler iHandler) {
		return Create<APITowerCheckToSellAll>(iHandler, CreateParams(
			));
	}

	protected override void process()
	{
		RamenNum	= GetIntParam();
		Price		= GetIntParam();
	}
}
