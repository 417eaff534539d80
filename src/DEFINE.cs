/// <summary>
/// Shared constants.
/// </summary>
public class DEFINE
{
	/// <summary>
	/// Ids of the ad-tracking LTV points (FoxUtils.CallLtv).
	/// </summary>
	public enum API_MESSAGE_ID_LTV
	{
		ID_1863_TUTORIAL = 1863,
	}
}
