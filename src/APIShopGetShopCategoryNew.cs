/// <summary>
/// shop/get_shop_category_new ショップのカテゴリ取得。The store goes on to APIShopGetShopSpTabItems,
/// whose reply builds the list, so nothing is read from this one.
/// </summary>
public class APIShopGetShopCategoryNew : APIBase
{
	public static APIShopGetShopCategoryNew Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIShopGetShopCategoryNew>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/shop/get_shop_category_new.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
