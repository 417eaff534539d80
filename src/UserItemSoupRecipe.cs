/// <summary>
/// A soup recipe the user holds.
/// </summary>
public class UserItemSoupRecipe : UserItem
{
	public UserItemSoupRecipe()
	{
	}

	public UserItemSoupRecipe(APISouprecipeUserSoupRecipe.SoupRecipeItem iItem)
	{
		ItemId = iItem.ItemId;
		ItemCategory = ItemType.TYPE_ID__SOUP_RECIPE;
		ItemSubCategory = iItem.SubCategoryId;
		HasCount = iItem.HasCount;
	}
}
