using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Base of the loaders of asset bundles (SpriteLoader). Each load downloads the bundle through
/// the WWW cache, instantiates its main asset, lets DidLoad place it and then calls back with the
/// result; a bundle that can't be had is reported as a failure with no object. Loads belong to a
/// scene and can be cancelled one by one, by scene or all together; a cancelled load calls back
/// no more.
/// </summary>
public class AssetLoader : MonoBehaviour
{
	private class Entry
	{
		public int id;
		public string url;
		public GameObject parent;
		public OnAssetLoadedDelegate onLoaded;
		public string sceneName;
		public object opt;
	}

	private static int lastEntryId_;
	private List<Entry> entries_ = new List<Entry>();

	/// <summary>
	/// Starts loading url for parent and returns the load's id. An empty sceneName takes the scene
	/// that parent is in (the name of its root). opt is handed to DidLoad; priority and group
	/// (1 and the caller's group everywhere) do not change the order of the loads.
	/// </summary>
	protected int LoadAsset(string url, GameObject parent, OnAssetLoadedDelegate onLoaded, string sceneName, int priority, object opt, object group)
	{
		Entry entry = new Entry();
		entry.id = ++lastEntryId_;
		entry.url = url;
		entry.parent = parent;
		entry.onLoaded = onLoaded;
		entry.sceneName = (string.IsNullOrEmpty(sceneName) && parent != null) ? parent.transform.root.name : sceneName;
		entry.opt = opt;
		entries_.Add(entry);
		StartCoroutine(Load(entry));
		return entry.id;
	}

	private IEnumerator Load(Entry entry)
	{
		WWW www = WWWUtils.LoadFromCacheOrDownload(entry.url);
		yield return www;
		if (!entries_.Remove(entry))
		{
			yield break;
		}
		bool success = string.IsNullOrEmpty(www.error) && www.assetBundle != null && www.assetBundle.mainAsset != null;
		Object obj = null;
		if (success)
		{
			obj = Instantiate(www.assetBundle.mainAsset);
		}
		else
		{
			NetLog.Log.w("AssetLoader: can't load ", entry.url, " ", www.error);
		}
		obj = DidLoad(success, entry.url, obj, entry.parent, entry.opt);
		if (entry.onLoaded != null)
		{
			entry.onLoaded(success, obj);
		}
	}

	/// <summary>
	/// Places a loaded object; returns the object to hand to the caller.
	/// </summary>
	protected virtual Object DidLoad(bool success, string url, Object obj, GameObject parent, object opt = null)
	{
		return obj;
	}

	protected bool CancelLoadAsset(int entryId)
	{
		return entries_.RemoveAll(e => e.id == entryId) > 0;
	}

	protected void CancelLoadAsset(string sceneName)
	{
		entries_.RemoveAll(e => e.sceneName == sceneName);
	}

	/// <summary>
	/// Cancels every load except those of the scene ignore.
	/// </summary>
	protected void CancelAll_(string ignore)
	{
		entries_.RemoveAll(e => e.sceneName != ignore);
	}

	protected void Clear_()
	{
		entries_.Clear();
	}
}
