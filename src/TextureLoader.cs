using System.Collections;
using UnityEngine;

/// <summary>
/// Loads an image from a URL into a new child of the target: a "Texture" object holding a
/// UITexture and this loader. The file goes through the WWWUtils cache. On success the callback
/// gets the child; an image that can't be had leaves the child blank, sets wwwError and calls back
/// with false and no object (callers take any GameObject they get for the loaded image).
/// </summary>
public class TextureLoader : MonoBehaviour
{
	public delegate void OnTextrueLoadedDelegate(bool success, Object obj);

	// Deferrable loads wait while this many loads are running.
	private const int MAX_LOADING = 8;

	private static int loading_;

	/// <summary>
	/// The error of the last load that failed.
	/// </summary>
	public static string wwwError { get; private set; }

	public string Url { get; private set; }

	private OnTextrueLoadedDelegate onLoaded_;
	private volatile bool cacheDone_;
	private volatile bool cacheSuccess_;
	private string cacheError_;
	private bool counted_;

	/// <summary>
	/// priority is 1 for every caller and does not change the order; with canDefer the load may
	/// wait until fewer loads are running; a failed load is tried again up to maxReTryCount times.
	/// </summary>
	public static TextureLoader LoadTexture(GameObject iTarget, string iUrl, OnTextrueLoadedDelegate iOnLoaded = null, int priority = 1, bool canDefer = false, int maxReTryCount = 0)
	{
		GameObject go = new GameObject("Texture");
		go.layer = iTarget.layer;
		Transform t = go.transform;
		t.parent = iTarget.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.AddComponent<UITexture>();

		TextureLoader loader = go.AddComponent<TextureLoader>();
		loader.Url = iUrl;
		loader.onLoaded_ = iOnLoaded;
		loader.StartCoroutine(loader.Load(canDefer, maxReTryCount));
		return loader;
	}

	public static TextureLoader LoadTexture(Component iTarget, string iUrl, OnTextrueLoadedDelegate iOnLoaded = null, int priority = 1, bool canDefer = false, int maxReTryCount = 0)
	{
		return LoadTexture(iTarget.gameObject, iUrl, iOnLoaded, priority, canDefer, maxReTryCount);
	}

	/// <summary>
	/// Puts a copy of this image under iParent.
	/// </summary>
	public GameObject Clone(GameObject iParent)
	{
		GameObject go = Instantiate(gameObject) as GameObject;
		go.name = gameObject.name;
		Transform t = go.transform;
		t.parent = iParent.transform;
		t.localPosition = transform.localPosition;
		t.localRotation = transform.localRotation;
		t.localScale = transform.localScale;
		return go;
	}

	private IEnumerator Load(bool iCanDefer, int iReTryCount)
	{
		while (iCanDefer && loading_ >= MAX_LOADING)
		{
			yield return null;
		}
		counted_ = true;
		loading_++;

		string error = null;
		Texture2D texture = null;
		for (int i = 0; i <= iReTryCount && texture == null; i++)
		{
			error = null;
			cacheDone_ = false;
			bool cached = false;
			try
			{
				// The download's callback comes from its own thread; the flags are read here.
				cached = WWWUtils.CreateCache(Url, OnCached);
			}
			catch (System.Exception e)
			{
				error = e.Message;
			}
			if (error == null && !cached)
			{
				while (!cacheDone_)
				{
					yield return null;
				}
				if (!cacheSuccess_)
				{
					error = cacheError_;
				}
			}
			if (error == null)
			{
				WWW www = WWWUtils.GetFiledWWW(Url);
				yield return www;
				error = www.error;
				if (string.IsNullOrEmpty(error))
				{
					texture = www.texture;
				}
			}
		}
		StopCounting();

		if (texture == null)
		{
			wwwError = string.IsNullOrEmpty(error) ? "no image: " + Url : error;
			NetLog.Log.w("TextureLoader: ", wwwError);
			if (onLoaded_ != null)
			{
				onLoaded_(false, null);
			}
			yield break;
		}

		UITexture uiTexture = GetComponent<UITexture>();
		uiTexture.mainTexture = texture;
		uiTexture.MakePixelPerfect();
		if (onLoaded_ != null)
		{
			onLoaded_(true, gameObject);
		}
	}

	private void StopCounting()
	{
		if (counted_)
		{
			counted_ = false;
			loading_--;
		}
	}

	private void OnDestroy()
	{
		StopCounting();
	}

	private void OnCached(string url, bool success, string error)
	{
		cacheError_ = error;
		cacheSuccess_ = success;
		cacheDone_ = true;
	}
}
