/// <summary>
/// souprecipe/shop_soup_recipe_buy スープレシピをゴールドで購入
/// </summary>
public class APISouprecipeShopSoupRecipeBuy : APIBase
{
	/// <summary>
	/// Static, so each buy's reply replaces the last one for every reader; the id is read back from
	/// the reply rather than kept from the request.
	/// </summary>
	public static string ItemId { get; private set; }
	public static bool IsFirst { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="item_id">アイテムID</param>
	/// <param name="shop_id">店舗ID</param>
	public static APISouprecipeShopSoupRecipeBuy Exec(IAPIBaseEventHandler iHandler, string item_id, string shop_id)
	{
		// Returns the created request; the reply reaches the static properties only through
		// process.
		return Create<APISouprecipeShopSoupRecipeBuy>(iHandler, CreateParams("item_id", item_id, "shop_id", shop_id));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/souprecipe/shop_soup_recipe_buy.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Two reads in the reply's order, ItemId then IsFirst; swapping them would misread both.
		ItemId = GetStrParam();
		IsFirst = GetBoolParam();
	}
}
