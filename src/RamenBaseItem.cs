/// <summary>
/// The id, name and category of anything handled as an item: master items, the user's items and
/// slots. Id is the same value as ItemId.
/// </summary>
public class RamenBaseItem
{
	public RamenBaseItem()
	{
	}

	public string ItemId { get; set; }

	public string ItemName { get; set; }

	// アイテム種別
	public string ItemCategory { get; set; }

	// アイテム種別サブ
	public string ItemSubCategory { get; set; }

	public string Id
	{
		get { return ItemId; }
		set { ItemId = value; }
	}
}
