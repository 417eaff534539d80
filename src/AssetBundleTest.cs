/*
 * Downloads an asset bundle from the inspector url plus an Android suffix, or takes it from
 * Unity's cache. A coroutine then waits for it and instantiates the bundle's main asset.
 */
using System.Collections;

public class AssetBundleTest : UnityEngine.MonoBehaviour {

	public string url;

	// Use this for initialization
	void Start () {

		this.loadUrl_ = url + ".Android.unity3d";

		this.Load(this.loadUrl_);
	}

	private string loadUrl_;
	private UnityEngine.WWW www_;

	private void Load(string url)
	{
		this.www_ = UnityEngine.WWW.LoadFromCacheOrDownload( this.loadUrl_, 1 );
		
		this.StartCoroutine (LoadCoroutine());
	}
	
	private IEnumerator LoadCoroutine(){
		
		UnityEngine.Debug.Log ("Loading " + this.loadUrl_);
		// Suspends the coroutine until the request completes.
		yield return this.www_;
		UnityEngine.Debug.Log("Loaded " + this.loadUrl_);

		UnityEngine.AssetBundle assets = this.www_.assetBundle;
		
		UnityEngine.Object main = assets.mainAsset;
		
		UnityEngine.GameObject obj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate( main );

		UnityEngine.Debug.Log (obj);
	}
}
