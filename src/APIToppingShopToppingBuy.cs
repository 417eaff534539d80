/// <summary>
/// topping/shop_topping_buy トッピングをゴールドで購入。Count is the count held after the buy.
/// </summary>
public class APIToppingShopToppingBuy : APIBase
{
	public static string ItemId { get; private set; }
	public static bool IsFirst { get; private set; }
	public static int Count { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="item_id">アイテムID</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="num">購入数</param>
	public static APIToppingShopToppingBuy Exec(IAPIBaseEventHandler iHandler, string item_id, string shop_id, int num)
	{
		return Create<APIToppingShopToppingBuy>(iHandler, CreateParams("item_id", item_id, "shop_id", shop_id, "num", num.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/topping/shop_topping_buy.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		ItemId = GetStrParam();
		IsFirst = GetBoolParam();
		Count = GetIntParam();
	}
}
