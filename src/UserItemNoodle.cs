/// <summary>
/// Noodles the user holds.
/// </summary>
public class UserItemNoodle : UserItem
{
	/// <summary>
	/// Master noodle for ItemId, looked up on the first read of Noodle and then kept.
	/// </summary>
	private ItemNoodle noodle_;

	public UserItemNoodle()
	{
	}

	public UserItemNoodle(APINoodleUserNoodle.UserNoodleItem iItem)
	{
		ItemId = iItem.ItemId;
		ItemCategory = ItemType.TYPE_ID__NOODLE;
		ItemSubCategory = iItem.SubCategoryId;
		HasCount = iItem.HasCount;
	}

	// 麺のマスタ
	public ItemNoodle Noodle
	{
		get {
			// A lookup that finds no master leaves this null, so the next read searches again.
			if (noodle_ == null) {
				noodle_ = StatusAccessor.Status.Master.ItemList.GetItem<ItemNoodle>(ItemType.TYPE_ID__NOODLE, ItemId);
			}
			return noodle_;
		}
	}
}
