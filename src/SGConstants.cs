/*
 * Holds app-wide settings: platform flags worked out once from the OS description, data paths, a
 * fixed 720×1280 screen size, the scene path of the root UI panel, and text fragments for showing
 * counts and times.
 */
using UnityEngine;

public class SGConstants
{

	/// <summary>
	/// Evaluated once when the class is first used; a substring test on the OS string, so both
	/// flags are false on other platforms.
	/// </summary>
	public static bool EXEC_ON_ANDROID = SystemInfo.operatingSystem.Contains("Android");
	public static bool EXEC_ON_IOS = SystemInfo.operatingSystem.Contains("iPhone");

	public static string DataPath{get{return Application.dataPath;}}
	public static string PersistentDataPath{get{return string.Empty;}}

    public const bool DEBUG = true;
    public const int ScreenWidth = 720;
    public const int ScreenHeight = 1280;
  	public const string PathToRootPanel = "/UI Root (2D)/Camera/Anchor/Panel";

	// Text nomration parameter
	public const string HAVECOUNT_PREFIX_TEXT = "所持数";
	public const string PRESENTREMAIN_PREFIX_TEXT = "あと";
	public const string PRESENTREMAIN_POSTFIX_TEXT = "回";

	public const string SOUPJIKAN_UNITTEXT_HOUR = "時間";
	public const string SOUPJIKAN_UNITTEXT_MINUTES = "分";
	public const string SOUPJIKAN_UNITTEXT_SECONDS = "秒";
}
