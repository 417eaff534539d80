/// <summary>
/// labor/user_labor_work 酒場で勤務中のバイト。応答を受けた Main は勤務枠を APILaborWorkerInfoAll から組み直す。
/// </summary>
public class APILaborUserLaborWork : APIBase
{
	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	public static APILaborUserLaborWork Exec(IAPIBaseEventHandler iHandler, string iShopId)
	{
		return Create<APILaborUserLaborWork>(iHandler, CreateParams("shop_id", iShopId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/user_labor_work.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
