/// <summary>
/// shopint/change_shop_int 店舗の改装。Gold is the price paid for the new interior.
/// </summary>
public class APIShopintChangeShopInt : APIBase
{
	public static string ItemId { get; private set; }
	public static string ItemName { get; private set; }
	public static int Gold { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="item_id">内装ID</param>
	public static APIShopintChangeShopInt Exec(IAPIBaseEventHandler iHandler, string shop_id, string item_id)
	{
		return Create<APIShopintChangeShopInt>(iHandler, CreateParams("shop_id", shop_id, "item_id", item_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/shopint/change_shop_int.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		ItemId = GetStrParam();
		ItemName = GetStrParam();
		Gold = GetIntParam();
	}
}
