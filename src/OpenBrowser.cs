using UnityEngine;

/// <summary>
/// Opens a page in the device's browser (Application.OpenURL).
/// </summary>
public class OpenBrowser
{
	public static void Open(string iURL)
	{
		Application.OpenURL(iURL);
	}

	/// <summary>
	/// The page where a newer version of the game can be had.
	/// </summary>
	public static string GetVerUpURL()
	{
		return URLs.VerUpURL;
	}
}
