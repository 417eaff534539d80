/*
 * Holds one placed topping graphic and its invisible tap area. attachSozai cancels any pending
 * sprite load, clears old graphics and starts a new load. The load's callback sizes the tap area,
 * makes the sprite pixel perfect and rotates it in 45-degree steps. show and hide switch the tap
 * area on and off.
 */
using UnityEngine;

/// <summary>
/// トッピング画像そのもの
/// </summary>
public class RamenEditorToppingObject : MonoBehaviour {
	public Texture2D sozaiTexture;
	public GameObject graphicObject;	// UISprite + 吹き出し情報
	public GameObject colliderObject;	// 配置用のトッピング情報
	
	public int placeNumber;
	public int rotation;
	
	void Start() {
		_isLoading = false;
	}


	
	void Update () {
		// Unless hide() was called, every frame the tap area follows the first loaded graphic.
		// With no graphic it is disabled and the object counts as hidden.
		if (_hiddenByHide) {
			return;
		}
		if (graphicObject.transform.childCount > 0) {
			colliderObject.transform.localScale = graphicObject.transform.GetChild(0).localScale;
			colliderObject.collider.enabled = true;
			isHidden = false;
		} else {
			colliderObject.collider.enabled = false;
			isHidden = true;
		}
	}

	void OnDestroy() {
		sozaiTexture = null;
	}

	/// <summary>
	/// この具材オブジェクトをカラにします
	/// </summary>
	public void emptySozai() {
		// Cancels the pending load and sets lastLoadID to -1, which attachSozai and OnAssetLoaded
		// read as no load pending.
		SpriteLoader.Cancel (lastLoadID);

		// The child count is read once. Destroy takes effect at frame end, so the indices stay
		// valid through the loop, and deactivating each child hides it at once.
		for (int i=graphicObject.transform.childCount, j=0; j<i; j++) {
			graphicObject.transform.GetChild(j).gameObject.SetActive(false);
			if (graphicObject.transform.GetChild(j) == null) continue;
			if (graphicObject.transform.GetChild(j).gameObject == null) continue;
			GameObject.Destroy(graphicObject.transform.GetChild(j).gameObject);
		}
		lastLoadID = -1;
	}

	/// <summary>
	/// URLが合わないトッピングを削除する
	/// </summary>
	/// <param name="inSpriteName">InSpriteName.</param>
	public void deleteUnMatchedURLSozai(string inSpriteName) {
		for (int i=graphicObject.transform.childCount, j=0; j<i; j++) {
			GameObject go = graphicObject.transform.GetChild(j).gameObject;
			UISprite spr = go.GetComponent<UISprite>();
			if (spr == null) {
				GameObject.Destroy(go);
			} else if (inSpriteName.IndexOf(spr.spriteName) < 0) {
				GameObject.Destroy(go);
			}
		}
	}

	/// <summary>
	/// 具材テクスチャを読みこんでこのオブジェクトに貼ります
	/// </summary>
	/// <param name="tdata">引数で与えるトッピングの情報</param>
	public void attachSozai(UserItemTopping tdata, int rot=0){
		if (lastLoadID != -1) {
			SpriteLoader.Cancel(lastLoadID);
		}

		rotation = rot;
		lastGraphicURL = tdata.Topping.URL;
		emptySozai();
		// _isLoading stays true until OnAssetLoaded runs, whether or not the load succeeded.
		_isLoading = true;
		lastLoadID = SpriteLoader.LoadSprite(graphicObject, tdata.Topping.URL, OnAssetLoaded, true);
	}

	public bool isLoading() {
		if (_isLoading) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// アタッチ完了時の処理
	/// </summary>
	public void OnAssetLoaded(bool success, Object obj) {
		_isLoading = false;
		if (! success) {
			return;
		}
		GameObject item = obj as GameObject;
		if (item == null) {
			return;
		}
		colliderObject.transform.localScale = new Vector3(item.transform.localScale.x, item.transform.localScale.y, item.transform.localScale.z);

		UISprite tSprite = item.GetComponent<UISprite>();

		tSprite.MakePixelPerfect();	// サイズを合わせる

		// Rotation is in 45-degree steps; rotation 3 gives 135 degrees about z.
		item.transform.rotation = Quaternion.Euler(0, 0, ((float)rotation)*45.0f);

		// A result arriving while lastLoadID is -1, as after emptySozai, is destroyed instead of
		// kept.
		if (lastLoadID == -1) {
			Object.Destroy(obj);
		}
	}

	public void setRotation(int n) {
		for (int i=graphicObject.transform.childCount, j=0; j<i; j++) {
		}
	}
	
	public float toppingScale = 1.1f;

	/// <summary>
	/// このゲームオブジェクトをタップできるようにする
	/// </summary>
	public void show(){
		colliderObject.collider.enabled = true;
		if (graphicObject.transform.childCount > 0) {
			// With a graphic, the container grows by toppingScale (1.1 by default) and the tap
			// area copies the graphic's scale.
			graphicObject.transform.localScale = new Vector3(toppingScale, toppingScale, 1);
			colliderObject.transform.localScale = graphicObject.transform.GetChild(0).localScale;
		} else {
			colliderObject.transform.localScale = new Vector3(1, 1, 1);
		}
		isHidden = false;
		_hiddenByHide = false;
	}
	
	/// <summary>
	/// このゲームオブジェクトをタップできないようにする
	/// </summary>
	public void hide(bool doDeleteGraphicURL = true){
		colliderObject.collider.enabled = false;
		// Zero scale plus a disabled collider removes the tap area, and _hiddenByHide stops Update
		// from re-enabling it until show runs.
		colliderObject.transform.localScale = Vector3.zero;
		isHidden = true;
		_hiddenByHide = true;
		if (doDeleteGraphicURL) {
			lastGraphicURL = string.Empty;
		}
	}

	public bool _isLoading;
	public bool isHidden = true;
	private string lastGraphicURL = string.Empty;
	private int lastLoadID = -1;
	private bool _hiddenByHide = false;
}
