/// <summary>
/// The user's holding of one item: how many are held and whether it is newly got.
/// </summary>
public class UserItem : RamenBaseItem
{
	public UserItem()
	{
	}

	public int HasCount { get; set; }

	public bool IsNew { get; set; }
}
