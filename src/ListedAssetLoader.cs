using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Handles the files of the server's resource list (APIMasterspGetResourceList.Lists): keeps each
/// file's version in BigPrefs, where WWWUtils finds it once the list no longer names the file, and
/// downloads the files into the WWWUtils cache one after another.
/// The callback is called after each file with the file's index (from 0) and result; returning
/// false stops the downloads. At the end it is called once with a null url, index count + 1 and
/// whether every file could be had. When a file could not be had, the list's time is set back so
/// that the next list names it again.
/// </summary>
public class ListedAssetLoader : MonoBehaviour
{
	public delegate bool OnLoadDelegate(string url, int index, int count, bool success);

	private const string VERSIONS_KEY = "ResourceVersions";

	private static Dictionary<string, int> versions_;

	private volatile bool cacheDone_;
	private volatile bool cacheSuccess_;

	/// <summary>
	/// Keeps the versions of the listed files and, with iDownload, downloads the files.
	/// </summary>
	public static void PreSet(bool iDownload, OnLoadDelegate iOnLoad)
	{
		if (iDownload)
		{
			Create().Exec(iOnLoad);
			return;
		}
		KeepVersions();
		int count = APIMasterspGetResourceList.Lists == null ? 0 : APIMasterspGetResourceList.Lists.Length;
		iOnLoad(null, count + 1, count, true);
	}

	public static ListedAssetLoader Create()
	{
		GameObject go = new GameObject("ListedAssetLoader");
		DontDestroyOnLoad(go);
		return go.AddComponent<ListedAssetLoader>();
	}

	/// <summary>
	/// The version of url from the resource lists seen so far; 1 when none named it.
	/// </summary>
	public static int GetVersion(string iUrl)
	{
		int version;
		return Versions.TryGetValue(iUrl, out version) ? version : 1;
	}

	public void Exec(OnLoadDelegate iOnLoad)
	{
		KeepVersions();
		StartCoroutine(Load(iOnLoad));
	}

	private IEnumerator Load(OnLoadDelegate iOnLoad)
	{
		APIMasterspGetResourceList.List[] lists = APIMasterspGetResourceList.Lists;
		int count = lists == null ? 0 : lists.Length;
		bool allSuccess = true;
		for (int i = 0; i < count; i++)
		{
			string url = lists[i].Url;
			bool success;
			cacheDone_ = false;
			try
			{
				success = WWWUtils.CreateCache(url, OnCached);
			}
			catch (System.Exception e)
			{
				NetLog.Log.w("ListedAssetLoader: ", url, " ", e.Message);
				success = false;
				cacheDone_ = true;
				cacheSuccess_ = false;
			}
			if (!success)
			{
				while (!cacheDone_)
				{
					yield return null;
				}
				success = cacheSuccess_;
			}
			allSuccess &= success;
			if (!iOnLoad(url, i, count, success))
			{
				allSuccess = false;
				break;
			}
		}
		if (!allSuccess)
		{
			APIMasterspGetResourceList.GetBack();
		}
		iOnLoad(null, count + 1, count, allSuccess);
		Destroy(gameObject);
	}

	private void OnCached(string url, bool success, string error)
	{
		if (!success)
		{
			NetLog.Log.w("ListedAssetLoader: ", url, " ", error);
		}
		cacheSuccess_ = success;
		cacheDone_ = true;
	}

	private static Dictionary<string, int> Versions
	{
		get
		{
			// Read again after BigPrefs.Clear has removed the kept versions.
			if (versions_ == null || !BigPrefs.Exists)
			{
				versions_ = new Dictionary<string, int>();
				foreach (string line in BigPrefs.GetString(VERSIONS_KEY, string.Empty).Split('\n'))
				{
					int tab = line.IndexOf('\t');
					int version;
					if (tab > 0 && int.TryParse(line.Substring(0, tab), out version))
					{
						versions_[line.Substring(tab + 1)] = version;
					}
				}
			}
			return versions_;
		}
	}

	// Adds the current list's versions to the kept ones ("version\turl" lines in BigPrefs).
	private static void KeepVersions()
	{
		if (APIMasterspGetResourceList.Lists == null)
		{
			return;
		}
		Dictionary<string, int> versions = Versions;
		foreach (APIMasterspGetResourceList.List list in APIMasterspGetResourceList.Lists)
		{
			if (!string.IsNullOrEmpty(list.Url))
			{
				versions[list.Url] = list.Version;
			}
		}
		StringBuilder stored = new StringBuilder();
		foreach (KeyValuePair<string, int> pair in versions)
		{
			stored.Append(pair.Value).Append('\t').Append(pair.Key).Append('\n');
		}
		BigPrefs.SetString(VERSIONS_KEY, stored.ToString());
	}
}
