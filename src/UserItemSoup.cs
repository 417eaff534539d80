/// <summary>
/// Finished soup the user has in stock. A soup has the id of the recipe it is made from, and its
/// master is that recipe.
/// </summary>
public class UserItemSoup : UserItem
{
	private ItemSoupRecipe soup_;

	public UserItemSoup()
	{
	}

	public UserItemSoup(APISoupUserSoupCompWe.UserSoupItem iItem)
	{
		ItemId = iItem.ItemId;
		ItemCategory = ItemType.TYPE_ID__SOUP;
		ItemSubCategory = iItem.SubCategoryId;
		HasCount = iItem.HasCount;
	}

	// スープ(レシピ)のマスタ
	public ItemSoupRecipe Soup
	{
		get {
			if (soup_ == null) {
				soup_ = StatusAccessor.Status.Master.ItemList.GetItem<ItemSoupRecipe>(ItemType.TYPE_ID__SOUP_RECIPE, ItemId);
			}
			return soup_;
		}
	}
}
