using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Loads the SWF animations: a bundle from a URL, a prefab from the resources, or an instance of a
/// prefab, each placed as a Sprite under a parent sprite. A load that finds no SWF calls back with
/// failure and no object.
/// </summary>
public class SWFLoader : AssetLoader
{
	private static SWFLoader instance_;
	private Dictionary<int, string> urls_ = new Dictionary<int, string>();

	private static SWFLoader Instance
	{
		get
		{
			if (instance_ == null)
			{
				GameObject go = new GameObject("SWFLoader");
				DontDestroyOnLoad(go);
				instance_ = go.AddComponent<SWFLoader>();
			}
			return instance_;
		}
	}

	private void Awake()
	{
		if (instance_ == null)
		{
			instance_ = this;
		}
	}

	public static void LoadSWF(Sprite parent, string url, OnAssetLoadedDelegate onLoaded, string sceneName = "", int priority = 1)
	{
		LoadSWF(parent.gameObject, url, onLoaded, sceneName, priority);
	}

	public static void LoadSWF(GameObject parent, string url, OnAssetLoadedDelegate onLoaded, string sceneName = "", int priority = 1)
	{
		SWFLoader loader = Instance;
		int id = 0;
		id = loader.LoadAsset(url, parent, delegate(bool success, Object obj) {
			loader.urls_.Remove(id);
			if (onLoaded != null)
			{
				onLoaded(success, obj);
			}
		}, sceneName, priority, null, null);
		loader.urls_[id] = url;
	}

	public static void LoadFromResouceSync(Sprite parent, string path, OnAssetLoadedDelegate onLoaded)
	{
		InstantiateSync(parent, Resources.Load(path) as GameObject, onLoaded);
	}

	public static void InstantiateSync(Sprite parent, GameObject prefab, OnAssetLoadedDelegate onLoaded)
	{
		GameObject go = (prefab != null) ? Instantiate(prefab) as GameObject : null;
		if (go != null)
		{
			Place(go, (parent != null) ? parent.gameObject : null, null);
		}
		if (onLoaded != null)
		{
			onLoaded(go != null, go);
		}
	}

	/// <summary>
	/// Gives up the loads of url that have not come back yet.
	/// </summary>
	public static void ReleaseObject(string url)
	{
		if (instance_ == null)
		{
			return;
		}
		List<int> ids = new List<int>();
		foreach (KeyValuePair<int, string> entry in instance_.urls_)
		{
			if (entry.Value == url)
			{
				ids.Add(entry.Key);
			}
		}
		foreach (int id in ids)
		{
			instance_.urls_.Remove(id);
			instance_.CancelLoadAsset(id);
		}
	}

	public static void Clear()
	{
		if (instance_ != null)
		{
			instance_.urls_.Clear();
			instance_.Clear_();
		}
	}

	/// <summary>
	/// Puts the loaded sprite under the parent's sprite (or its transform), remembering its URL.
	/// </summary>
	private static void Place(GameObject go, GameObject parent, string url)
	{
		Sprite sprite = go.GetComponent<Sprite>();
		Sprite parentSprite = (parent != null) ? parent.GetComponent<Sprite>() : null;
		if (sprite != null)
		{
			if (url != null)
			{
				sprite.Url = url;
			}
			if (parentSprite != null)
			{
				parentSprite.AddChild(sprite);
				return;
			}
		}
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
	}

	protected override Object DidLoad(bool success, string url, Object obj, GameObject parent, object opt = null)
	{
		GameObject go = obj as GameObject;
		if (success && go != null)
		{
			Place(go, parent, url);
		}
		return obj;
	}
}
