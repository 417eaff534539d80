/// <summary>
/// noodle/shop_noodle_buy 麺をゴールドで購入。Count is the count held after the buy.
/// </summary>
public class APINoodleShopNoodleBuy : APIBase
{
	public static string ItemId { get; private set; }
	public static bool IsFirst { get; private set; }
	public static int Count { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="item_id">アイテムID</param>
	/// <param name="num">購入数</param>
	public static APINoodleShopNoodleBuy Exec(IAPIBaseEventHandler iHandler, string shop_id, string item_id, int num)
	{
		return Create<APINoodleShopNoodleBuy>(iHandler, CreateParams("shop_id", shop_id, "item_id", item_id, "num", num.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/noodle/shop_noodle_buy.api");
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
