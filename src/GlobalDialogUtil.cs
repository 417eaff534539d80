/// <summary>
/// Values shared by the detail dialogs.
/// </summary>
public class GlobalDialogUtil
{
	/// <summary>
	/// PriceType of an item bought with gold (kinka); anything else is bought with coins.
	/// </summary>
	public const int IS_GOLD = 0;
}
