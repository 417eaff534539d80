using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Items kept in one list per category and sub category. The master data (Master.ItemList) and
/// the user's holdings (UserItemList) are kept this way.
/// </summary>
public class ItemList
{
	// カテゴリ -> サブカテゴリ -> アイテムのリスト
	private Dictionary<string, Dictionary<string, IList>> lists_ = new Dictionary<string, Dictionary<string, IList>>();

	public void Add<T>(T iItem) where T : RamenBaseItem
	{
		List<T> items = GetItems<T>(iItem.ItemCategory, iItem.ItemSubCategory);
		if (items != null) {
			items.Add(iItem);
		}
	}

	/// <summary>
	/// The list of the category and sub category, made empty on first use. Items added to it are
	/// kept. Null when the pair already holds items of another type.
	/// </summary>
	public List<T> GetItems<T>(string iCategory, string iSubCategory) where T : RamenBaseItem
	{
		Dictionary<string, IList> subLists;
		if (!lists_.TryGetValue(iCategory, out subLists)) {
			subLists = new Dictionary<string, IList>();
			lists_.Add(iCategory, subLists);
		}
		IList items;
		if (!subLists.TryGetValue(iSubCategory, out items)) {
			items = new List<T>();
			subLists.Add(iSubCategory, items);
		}
		return items as List<T>;
	}

	/// <summary>
	/// The items of type T with the sub category, of every category.
	/// </summary>
	public List<T> GetItems<T>(string iSubCategory) where T : RamenBaseItem
	{
		List<T> ret = new List<T>();
		foreach (Dictionary<string, IList> subLists in lists_.Values) {
			IList items;
			if (subLists.TryGetValue(iSubCategory, out items)) {
				addItems(ret, items);
			}
		}
		return ret;
	}

	/// <summary>
	/// The items of type T of the category, of every sub category.
	/// </summary>
	protected List<T> GetCategoryItems<T>(string iCategory) where T : RamenBaseItem
	{
		List<T> ret = new List<T>();
		Dictionary<string, IList> subLists;
		if (lists_.TryGetValue(iCategory, out subLists)) {
			foreach (IList items in subLists.Values) {
				addItems(ret, items);
			}
		}
		return ret;
	}

	/// <summary>
	/// The first item of type T with the id, of any category; null when there is none.
	/// </summary>
	public T GetItem<T>(string iItemId) where T : RamenBaseItem
	{
		foreach (Dictionary<string, IList> subLists in lists_.Values) {
			T item = findItem<T>(subLists, iItemId);
			if (item != null) {
				return item;
			}
		}
		return null;
	}

	public T GetItem<T>(string iCategory, string iItemId) where T : RamenBaseItem
	{
		Dictionary<string, IList> subLists;
		if (iCategory != null && lists_.TryGetValue(iCategory, out subLists)) {
			return findItem<T>(subLists, iItemId);
		}
		return null;
	}

	public T GetItem<T>(string iCategory, string iSubCategory, string iItemId) where T : RamenBaseItem
	{
		Dictionary<string, IList> subLists;
		IList items;
		if (iCategory != null && iSubCategory != null && lists_.TryGetValue(iCategory, out subLists) && subLists.TryGetValue(iSubCategory, out items)) {
			return findItem<T>(items, iItemId);
		}
		return null;
	}

	private static T findItem<T>(Dictionary<string, IList> iSubLists, string iItemId) where T : RamenBaseItem
	{
		foreach (IList items in iSubLists.Values) {
			T item = findItem<T>(items, iItemId);
			if (item != null) {
				return item;
			}
		}
		return null;
	}

	private static T findItem<T>(IList iItems, string iItemId) where T : RamenBaseItem
	{
		foreach (object obj in iItems) {
			T item = obj as T;
			if (item != null && item.ItemId == iItemId) {
				return item;
			}
		}
		return null;
	}

	private static void addItems<T>(List<T> iTo, IList iItems) where T : RamenBaseItem
	{
		foreach (object obj in iItems) {
			T item = obj as T;
			if (item != null) {
				iTo.Add(item);
			}
		}
	}
}
