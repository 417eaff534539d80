/// <summary>
/// labor/user_labor_edit_all 酒場で勤務するバイトの一括設定(旧編集画面 LaborEdit)
/// </summary>
public class APILaborUserLaborEditAll : APIBase
{
	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iShopId">店舗ID</param>
	/// <param name="iLaborIds">勤務させるバイトID、枠順</param>
	public static APILaborUserLaborEditAll Exec(IAPIBaseEventHandler iHandler, string iShopId, string[] iLaborIds)
	{
		return Create<APILaborUserLaborEditAll>(iHandler, CreateParams("shop_id", iShopId, "labor_ids", CreateMultiValueParams(iLaborIds, ",")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/labor/user_labor_edit_all.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
