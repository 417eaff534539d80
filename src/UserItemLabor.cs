/// <summary>
/// A part-timer the user has hired. Part-timers have no sub category ("0").
/// </summary>
public class UserItemLabor : UserItem
{
	public UserItemLabor()
	{
	}

	public UserItemLabor(APILaborUserLabor.LaborItem iItem)
	{
		ItemId = iItem.ItemId;
		ItemCategory = ItemType.TYPE_ID__LABOR;
		ItemSubCategory = "0";
		HasCount = iItem.HasCount;
	}
}
