/// <summary>
/// The items the user holds, by category and sub category.
/// </summary>
public class UserItemList : ItemList
{
	/// <summary>
	/// The held count of the item; iDefault when the user has never held it.
	/// </summary>
	public int GetItemCount(string iCategory, string iItemId, int iDefault = 0)
	{
		UserItem item = GetItem<UserItem>(iCategory, iItemId);
		if (item == null) {
			return iDefault;
		}
		return item.HasCount;
	}

	// 完成スープの総数
	public int GetSoupCount()
	{
		return getTotalCount(ItemType.TYPE_ID__SOUP);
	}

	// 麺の総数
	public int GetNoodleCount()
	{
		return getTotalCount(ItemType.TYPE_ID__NOODLE);
	}

	private int getTotalCount(string iCategory)
	{
		int count = 0;
		foreach (UserItem item in GetCategoryItems<UserItem>(iCategory)) {
			count += item.HasCount;
		}
		return count;
	}
}
