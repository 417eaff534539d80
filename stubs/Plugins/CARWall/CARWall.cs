// Stand-in for the CA Reward offer wall plug-in (CARWall): takes the settings that it is given and
// keeps none; execute opens no wall, as there is no offer here.
public static class CARWall
{
	public const int GRAVITY_RIGHT = 5;

	public static void setTitle(string title) {}
	public static void setBackButton(string label) {}
	public static void setButtonGravity(int gravity) {}
	public static void setBkColor(string color) {}
	public static void setUserKey(string userKey) {}
	public static void setApiKey(string apiKey) {}
	public static void setAppKey(string appKey) {}
	public static void setMediaId(string mediaId) {}
	public static void setMediaOwnerId(string mediaOwnerId) {}
	public static void setLoadingMsg(string message) {}
	public static void setUrl(string url) {}
	public static void setFromId(string fromId) {}

	public static void execute()
	{
	}
}
