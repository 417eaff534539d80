/// <summary>
/// avatar/user_avatar_buy アバターパーツをゴールドで購入
/// </summary>
public class APIAvatarUserAvatarBuy : APIBase
{
	/// <summary>
	/// Written only by process, from the reply to the last purchase; being static, each purchase
	/// replaces the id kept from the one before.
	/// </summary>
	public static string ItemId { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="item_id">アイテムID</param>
	public static APIAvatarUserAvatarBuy Exec(IAPIBaseEventHandler iHandler, string shop_id, string item_id)
	{
		// Only the shop and the item go with the request, as two name and value pairs.
		return Create<APIAvatarUserAvatarBuy>(iHandler, CreateParams("shop_id", shop_id, "item_id", item_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/avatar/user_avatar_buy.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		ItemId = GetStrParam();
	}
}
