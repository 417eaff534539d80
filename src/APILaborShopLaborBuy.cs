/// <summary>
/// labor/shop_labor_buy バイトを雇う
/// </summary>
public class APILaborShopLaborBuy : APIBase
{
	/// <summary>
	/// API実行。代金と所持は呼び出し側が反映するので、返り値は読まない。
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	/// <param name="iItemId">バイトID</param>
	public static APILaborShopLaborBuy Exec(IAPIBaseEventHandler iHandler, string iShopId, string iItemId)
	{
		return Create<APILaborShopLaborBuy>(iHandler, CreateParams("shop_id", iShopId, "item_id", iItemId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/shop_labor_buy.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
