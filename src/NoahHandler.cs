/// <summary>
/// Receives the offer/banner SDK's events for the game. Stand-in: the SDK stand-in sends no
/// events, so the handler holds no state; ClearStatus, called when the game goes back to the
/// title, closes what the SDK shows.
/// </summary>
public class NoahHandler
{
	public static void ClearStatus()
	{
		NoahUtils.CloseBanner();
	}
}
