/// <summary>
/// souprecipe/shop_soup_recipe ショップで売っているスープレシピ
/// </summary>
public class APISouprecipeShopSoupRecipe : APIBase
{
	/// <summary>
	/// Each recipe carries only its item id.
	/// </summary>
	public struct SoupRecipeItem
	{
		public string ItemId;
	}

	/// <summary>
	/// ItemCount equals SoupRecipeItems.Length after each reply.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static SoupRecipeItem[] SoupRecipeItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="shop_id">店舗ID</param>
	/// <param name="cid">サブカテゴリ("-1"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APISouprecipeShopSoupRecipe Exec(IAPIBaseEventHandler iHandler, string shop_id, string cid, int pnum, int rnum)
	{
		// cid is passed through unchanged as a string, while the page numbers are converted to
		// decimal strings.
		return Create<APISouprecipeShopSoupRecipe>(iHandler, CreateParams("shop_id", shop_id, "cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/souprecipe/shop_soup_recipe.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The count comes first, then one id per recipe, so the reply is count plus that many
		// strings; 0 gives an empty array.
		ItemCount = GetIntParam();
		SoupRecipeItems = new SoupRecipeItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			SoupRecipeItem lItem = new SoupRecipeItem();
			lItem.ItemId = GetStrParam();
			SoupRecipeItems[i] = lItem;
		}
	}
}
