/// <summary>
/// An avatar part the user holds; the sub category is the body part.
/// </summary>
public class UserItemAvatar : UserItem
{
	public UserItemAvatar()
	{
	}

	public UserItemAvatar(APIAvatarUserAvatarParts.PartsItem iItem)
	{
		ItemId = iItem.ItemId;
		ItemCategory = ItemType.TYPE_ID__AVATAR;
		ItemSubCategory = iItem.SubCategoryId;
		HasCount = iItem.HasCount;
	}
}
