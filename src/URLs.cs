using System;

/// <summary>
/// Every address the game uses, built from the setting RAMEN_SERVER_URL (a base URL such as
/// http://127.0.0.1:8080/), read when first used. Layout under the base:
///   ramen-entry/..., ramen-game/...  API paths (game server paths go to APIBase.GameServer once
///                                    the login has set it)
///   res/                             resources (ResURL): res/imagedata/..., res/avatar/...,
///                                    res/voice/..., res/text/...
/// </summary>
public class URLs
{
	private const string SETTING = "RAMEN_SERVER_URL";

	private static string baseURL_;

	private static string BaseURL
	{
		get
		{
			if (baseURL_ == null)
			{
				string url = Environment.GetEnvironmentVariable(SETTING);
				baseURL_ = string.IsNullOrEmpty(url) ? string.Empty : Join(url, string.Empty);
			}
			return baseURL_;
		}
	}

	// Joins a host and a path with exactly one "/" between them.
	private static string Join(string iHost, string iPath)
	{
		return iHost.TrimEnd('/') + "/" + iPath.TrimStart('/');
	}

	#region API hosts

	/// <summary>
	/// A path on the game server: the one that the login named, or the base URL before it.
	/// </summary>
	public static string AddHost(string iPath)
	{
		string host = string.IsNullOrEmpty(APIBase.GameServer) ? BaseURL : APIBase.GameServer;
		return Join(host, iPath);
	}

	/// <summary>
	/// A path on the login (entry) server.
	/// </summary>
	public static string AddHostForLogining(string iPath)
	{
		return Join(BaseURL, iPath);
	}

	/// <summary>
	/// A path under the entry server's ramen-entry/ directory, e.g. "utils/get_banner_list.api".
	/// </summary>
	public static string AddEntryHost(string iPath)
	{
		return Join(BaseURL + "ramen-entry", iPath);
	}

	/// <summary>
	/// Prefix of the PlayerPrefs keys that belong to one server's account.
	/// </summary>
	public static string GetServerPrefix()
	{
		return IsSGServer() ? "SG" : string.Empty;
	}

	/// <summary>
	/// Whether the game talks to the developers' own server, where the debug login is used. The
	/// setting names one game server, so this is false.
	/// </summary>
	public static bool IsSGServer()
	{
		return false;
	}

	/// <summary>
	/// The URL without its query, e.g. ".../a.png?v=3" gives ".../a.png".
	/// </summary>
	public static string CutParam(string iURL)
	{
		int q = iURL.IndexOf('?');
		return q < 0 ? iURL : iURL.Substring(0, q);
	}

	#endregion

	#region Pages and texts

	public static string ResURL { get { return BaseURL + "res/"; } }
	public static string TrainingURL { get { return ResURL + "imagedata/training/"; } }
	public static string DeliveryURL { get { return ResURL + "imagedata/delivery/"; } }

	public static string NewsURL { get { return ResURL + "text/news.txt"; } }
	public static string TipsURL { get { return ResURL + "text/tips.txt"; } }
	public static string RandomNameURL { get { return ResURL + "text/random_name.txt"; } }
	public static string RandomShopNameURL { get { return ResURL + "text/random_shop_name.txt"; } }
	public static string TowerTutorialURL { get { return ResURL + "text/towertutorial/"; } }
	public static string V2TutorialDataURL { get { return ResURL + "text/v2tutorial.txt"; } }
	public static string VerUpURL { get { return BaseURL + "verup/index.html"; } }

	#endregion

	#region Images

	public static string GetBackgroundUrl(string iId)
	{
		return ResURL + "imagedata/background/imagedata_background_" + iId + Avatar.GetExt();
	}

	public static string GetMapChipURL(string iType, string iId)
	{
		return ResURL + "imagedata/mapchip/" + iType + "/imagedata_mapchip_" + iType + "_" + iId + Avatar.GetExt();
	}

	/// <summary>
	/// iType is one of DialogLevelUp's ETC_TYPE_ codes.
	/// </summary>
	public static string GetLevelUpIconURL(int iType)
	{
		return ResURL + "imagedata/levelup/etc_" + iType + ".png";
	}

	/// <summary>
	/// iResourceName is BossStatus.GetResourceName's "boss id_phase".
	/// </summary>
	public static string GetBossIconURL(string iResourceName)
	{
		return ResURL + "imagedata/boss/icon/" + iResourceName + ".png";
	}

	public static string GetBossLockIconURL()
	{
		return ResURL + "imagedata/boss/icon/lock.png";
	}

	public static string GetGachaIconUrl(string iGachaId)
	{
		return ResURL + "imagedata/gacha/" + iGachaId + ".png";
	}

	public static string GetPaymentIconUrl(string iId)
	{
		return ResURL + "imagedata/payment/" + iId + ".png";
	}

	public static string GetScenarioBalloonURL(string iId)
	{
		return ResURL + "imagedata/scenario/balloon/" + iId + ".png";
	}

	public static string GetScenarioBalloonSURL(string iId)
	{
		return ResURL + "imagedata/scenario/balloon_s/" + iId + ".png";
	}

	public static string GetScenarioImagesURL(string iId)
	{
		return ResURL + "imagedata/scenario/images/" + iId + ".png";
	}

	public static string GetScenarioCharacterURL(string iId)
	{
		return ResURL + "imagedata/scenario/chara/" + iId + ".png";
	}

	#endregion

	#region Avatars

	// Default part number of each slot of an avatar's item list: hair (with 11 and 12 given by
	// the caller), brow, eye, nose, mouth, make-up, upper body, lower body.
	private static readonly string[] AVATAR_PARTS = { "10", "13", "14", "15", "16", "17", "80", "90" };

	/// <summary>
	/// A master avatar part: ".../avatar_<category>_<5-digit item id>_<part><ext>", the name that
	/// Avatar.GetPartId and AvatarLoader.GetNumber read. With iPart empty, iId is a part id as
	/// GetPartId gives it (item id followed by the two-digit part number); a value that is already
	/// a URL is returned as it is.
	/// </summary>
	public static string GetAvatarURL(string iId, int iCategory, string iPart)
	{
		if (iId.IndexOf('/') >= 0)
		{
			return iId;
		}
		if (string.IsNullOrEmpty(iPart))
		{
			iPart = iId.Substring(iId.Length - 2);
			iId = iId.Substring(0, iId.Length - 2);
		}
		return ResURL + "avatar/parts/avatar_" + iCategory + "_" + Avatar.AddZero(iId, 5) + "_" + iPart + Avatar.GetExt();
	}

	/// <summary>
	/// The part URL of slot iIndex of an avatar's item list (as the friend shop sends it); iPart
	/// empty takes the slot's own part.
	/// </summary>
	public static string GetAvatarPath(string[] iAvatar, int iIndex, string iPart)
	{
		return GetAvatarURL(iAvatar[iIndex], 7, string.IsNullOrEmpty(iPart) ? AVATAR_PARTS[iIndex] : iPart);
	}

	/// <summary>
	/// The item id in a part URL made by GetAvatarURL.
	/// </summary>
	public static string GetAvatarID(string iURL)
	{
		string partId = Avatar.GetPartId(iURL);
		return partId.Length > 2 ? partId.Substring(0, partId.Length - 2) : partId;
	}

	public static string GetLaborURL(string iLaborId)
	{
		return ResURL + "avatar/labor/avatar_labor_" + iLaborId + Avatar.GetExt();
	}

	/// <summary>
	/// Empty for an empty id (the customer table is not loaded yet).
	/// </summary>
	public static string GetCustomrURL(string iCustomerId)
	{
		if (string.IsNullOrEmpty(iCustomerId))
		{
			return string.Empty;
		}
		return ResURL + "avatar/npc/avatar_npc_" + iCustomerId + Avatar.GetExt();
	}

	/// <summary>
	/// iBossId is BossStatus.GetResourceName's "boss id_phase".
	/// </summary>
	public static string GetBossURL(string iBossId)
	{
		return ResURL + "imagedata/boss/avatar/imagedata_boss_avatar_" + iBossId + Avatar.GetExt();
	}

	#endregion
}
