/// <summary>
/// souprecipe/user_soup_recipe 所持スープレシピ取得
/// </summary>
public class APISouprecipeUserSoupRecipe : APIBase
{
	/// <summary>
	/// One owned soup recipe from the reply; the three fields are read per item in declaration
	/// order.
	/// </summary>
	public struct SoupRecipeItem
	{
		public string ItemId;
		public string SubCategoryId;
		public int HasCount;
	}

	/// <summary>
	/// After process, ItemCount always equals SoupRecipeItems.Length, since the array is sized from
	/// it.
	/// </summary>
	public static int ItemCount { get; private set; }
	public static SoupRecipeItem[] SoupRecipeItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="cid">サブカテゴリ("0"で全て)</param>
	/// <param name="pnum">ページ</param>
	/// <param name="rnum">ページの件数</param>
	public static APISouprecipeUserSoupRecipe Exec(IAPIBaseEventHandler iHandler, string cid, int pnum, int rnum)
	{
		// pnum and rnum go as decimal strings through ToString; cid is sent unchanged.
		return Create<APISouprecipeUserSoupRecipe>(iHandler, CreateParams("cid", cid, "pnum", pnum.ToString(), "rnum", rnum.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/souprecipe/user_soup_recipe.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The reply opens with the item count, then three fields per item; a count of 0 leaves an
		// empty array rather than null.
		ItemCount = GetIntParam();
		SoupRecipeItems = new SoupRecipeItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			SoupRecipeItem lItem = new SoupRecipeItem();
			// Per item: id, sub category, then held count, in this order.
			lItem.ItemId = GetStrParam();
			lItem.SubCategoryId = GetStrParam();
			lItem.HasCount = GetIntParam();
			SoupRecipeItems[i] = lItem;
		}
	}
}
