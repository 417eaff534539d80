// Stand-in for the CA Reward offer wall plug-in (CARWall): keeps the settings that it is given;
// execute opens no wall, as there is no offer here.
using System.Collections.Generic;

public static class CARWall
{
	public const int GRAVITY_RIGHT = 5;

	public static readonly Dictionary<string, object> Settings = new Dictionary<string, object>();
	public static int ExecuteCount { get; private set; }

	public static void setTitle(string title) { Settings["title"] = title; }
	public static void setBackButton(string label) { Settings["backButton"] = label; }
	public static void setButtonGravity(int gravity) { Settings["buttonGravity"] = gravity; }
	public static void setBkColor(string color) { Settings["bkColor"] = color; }
	public static void setUserKey(string userKey) { Settings["userKey"] = userKey; }
	public static void setApiKey(string apiKey) { Settings["apiKey"] = apiKey; }
	public static void setAppKey(string appKey) { Settings["appKey"] = appKey; }
	public static void setMediaId(string mediaId) { Settings["mediaId"] = mediaId; }
	public static void setMediaOwnerId(string mediaOwnerId) { Settings["mediaOwnerId"] = mediaOwnerId; }
	public static void setLoadingMsg(string message) { Settings["loadingMsg"] = message; }
	public static void setUrl(string url) { Settings["url"] = url; }
	public static void setFromId(string fromId) { Settings["fromId"] = fromId; }

	public static void execute()
	{
		ExecuteCount++;
	}
}
