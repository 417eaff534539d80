using System.IO;
using UnityEngine;

/// <summary>
/// A store for values too large for PlayerPrefs: one file per key under
/// persistentDataPath/bigprefs/. Exists tells whether anything is stored; Clear removes it all.
/// </summary>
public class BigPrefs
{
	private static string Dir
	{
		get { return Application.persistentDataPath + "/bigprefs/"; }
	}

	public static bool Exists
	{
		get { return Directory.Exists(Dir) && Directory.GetFiles(Dir).Length > 0; }
	}

	public static string GetString(string iKey, string iDefault)
	{
		string path = Dir + iKey;
		return File.Exists(path) ? File.ReadAllText(path) : iDefault;
	}

	public static void SetString(string iKey, string iValue)
	{
		Directory.CreateDirectory(Dir);
		File.WriteAllText(Dir + iKey, iValue);
	}

	public static void Clear()
	{
		if (Directory.Exists(Dir))
		{
			Directory.Delete(Dir, true);
		}
	}
}
