/// <summary>
/// shop/sell_item 食材の売却。Gold is the player's gold after the sale.
/// </summary>
public class APIShopSellItem : APIBase
{
	public static long Gold { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="type_id">アイテム種別</param>
	/// <param name="item_id">アイテムID</param>
	/// <param name="num">売却数</param>
	public static APIShopSellItem Exec(IAPIBaseEventHandler iHandler, string type_id, string item_id, int num)
	{
		return Create<APIShopSellItem>(iHandler, CreateParams("type_id", type_id, "item_id", item_id, "num", num.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/shop/sell_item.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		Gold = GetLongParam();
	}
}
