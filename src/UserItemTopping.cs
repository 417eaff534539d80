/// <summary>
/// A topping the user holds.
/// </summary>
public class UserItemTopping : UserItem
{
	private ItemTopping topping_;

	public UserItemTopping()
	{
	}

	public UserItemTopping(APIToppingUserTopping.ToppingItem iItem)
	{
		ItemId = iItem.ItemId;
		// The category comes from the server item, but Topping always searches the topping
		// category.
		ItemCategory = iItem.CategoryId;
		ItemSubCategory = iItem.SubCategoryId;
		ItemName = iItem.ItemName;
		HasCount = iItem.Count;
	}

	// トッピングのマスタ
	public ItemTopping Topping
	{
		get {
			if (topping_ == null) {
				// Kept after the first lookup that finds a master; a missing master means a fresh
				// search on each read.
				topping_ = StatusAccessor.Status.Master.ItemList.GetItem<ItemTopping>(ItemType.TYPE_ID__TOPPING, ItemId);
			}
			return topping_;
		}
	}
}
