/// <summary>
/// Sign-in to the platform's game service (leaderboards). Stand-in: there is no game service
/// here, so a sign-in never succeeds and the player is never signed in.
/// </summary>
public class PlayServicesBinder
{
	public static bool IsSignedIn()
	{
		return false;
	}

	public static void SignIn()
	{
		NetLog.Log.d("PlayServicesBinder.SignIn: no game service");
	}

	public static void SignOut()
	{
	}

	public static void ShowLeaderBoard(string iLeaderBoardId)
	{
		NetLog.Log.d("PlayServicesBinder.ShowLeaderBoard ", iLeaderBoardId);
	}
}
