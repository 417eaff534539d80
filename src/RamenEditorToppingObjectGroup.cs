/*
 * Lays out the topping slot objects that are children of this object around the bowl and shows
 * placement data on them. Awake publishes the first instance as a static reference. Start moves
 * the group onto the bowl, builds the fixed position table, then positions, numbers and hides each
 * child. dispWithPlacementDataSet hides every slot, then reattaches and shows the FILLED ones,
 * found by place number.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// RamenEditorToppingObjectの配列.
/// </summary>
public class RamenEditorToppingObjectGroup:MonoBehaviour{

	/// <summary>どんぶり中央実体</summary>
	public GameObject donburiGroup;

	/// <summary>トッピング配置場所のX座標とY座標の配列</summary>
	public List<Vector2> positionList;

	/// <summary>エディタ本体からアクセスするための参照</summary>
	public static RamenEditorToppingObjectGroup instance;

	/// <summary>ゲーム基準座標をこのオブジェクト内へのローカルで使う座標に変換するための拡縮値</summary>
	public float positionScale = 1.0f;

	/// <summary>ゲーム基準座標をこのオブジェクト内へのローカルで使う座標に変換するための奥行き調整値</summary>
	public float offsetZ = 12.0f;

	/// <summary>
	/// Item id compared against each FILLED slot in dispWithPlacementDataSet.
	/// </summary>
	private string lastAttachedID = string.Empty;

	/// <summary>
	/// インスタンス用処理.
	/// </summary>
	void Awake () {
		// Only the first instance becomes the static reference; later ones leave it unchanged.
		if (instance == null) {
			instance = this;
		}
	}

	void Start () {
		// The group is moved onto the bowl's world position before its children are placed in
		// local coordinates.
		RamenEditorTransformUtils.fitGameObjectPosition (gameObject, donburiGroup);
		positionList = new List<Vector2>();

		// ひとつめのどんぶりの頂点付近から数えて12時の場所から
		positionList.Add(new Vector2( 0,    1));
		positionList.Add(new Vector2( 0,    1));
		positionList.Add(new Vector2( 0,    1));
		positionList.Add(new Vector2(0.05f, -73.65f));
		positionList.Add(new Vector2(73,    -72.25f));
		positionList.Add(new Vector2(74.5f,  0.9f));
		positionList.Add(new Vector2(73,     73.75f));
		positionList.Add(new Vector2(0.05f,  75.35f));
		positionList.Add(new Vector2(-73,    73.75f));
		positionList.Add(new Vector2(-74.45f, 0.85f));
		positionList.Add(new Vector2(-73,    -72.25f));
		positionList.Add(new Vector2( 0,     -149.25f));
		positionList.Add(new Vector2( 150,    0.75f));
		positionList.Add(new Vector2( 0.5f,   151.25f));
		positionList.Add(new Vector2(-150,    0.75f));

		positionList.Add(new Vector2(33.05f,  -127.05f));
		positionList.Add(new Vector2(129.35f,   34));
		positionList.Add(new Vector2(-33,      129.8f));
		positionList.Add(new Vector2(-129.35f, -32.25f));

		positionList.Add(new Vector2(106.3f,  -105.45f));
		positionList.Add(new Vector2(106.3f,   106.65f));
		positionList.Add(new Vector2(-105.85f, 107.4f));
		positionList.Add(new Vector2(-105.8f,  -104.75f));

		// Child i takes entry i of the 23 positions, so there must be no more than 23 children. y
		// is negated and z set to -offsetZ: (73, -72.25) at scale 1 becomes (73, 72.25, -12). Each
		// child's placeNumber becomes its index, and each child starts hidden.
		for (int i=0; i<this.transform.childCount; i++) {
			GameObject go = this.transform.GetChild(i).gameObject;
			Vector2 pos = positionList[i];
			go.transform.localPosition = new Vector3(pos.x*positionScale, pos.y*positionScale * (-1), -offsetZ);
			this.transform.GetChild(i).GetComponent<RamenEditorToppingObject>().placeNumber = i;
			this.transform.GetChild(i).GetComponent<RamenEditorToppingObject>().hide();
		}
	}

	void Update () {
	}

	/// <summary>
	/// 全てのトッピング実体をカラにします
	/// </summary>
	public void emptyAllTopping() {
		for (int i=0; i<this.transform.childCount; i++) {
			this.transform.GetChild(i).GetComponent<RamenEditorToppingObject>().emptySozai();
		}
	}

	/// <summary>
	/// 引数で渡された配置順に該当するトッピングの入れ物オブジェクトを返します
	/// </summary>
	/// <returns>The topping object by place number.</returns>
	/// <param name="n">N.</param>
	public RamenEditorToppingObject getToppingObjectByPlaceNumber(int n) {
		RamenEditorToppingObject tObject = null;
		// A linear search by placeNumber; returns null when no child has n.
		for (int i=0; i<this.transform.childCount; i++) {
			if (this.transform.GetChild(i).GetComponent<RamenEditorToppingObject>().placeNumber == n) {
				tObject = this.transform.GetChild(i).GetComponent<RamenEditorToppingObject>();
				break;
			}
		}
		return tObject;
	}

	/// <summary>
	/// 引数で与えるデータセットのトッピングうち何かがLoadingであるかどうか判定する
	/// </summary>
	/// <returns><c>true</c>if this instance is loadng any topping the specified pdataset; otherwise, <c>false</c>.</returns>
	/// <param name="pdataset">Pdataset.</param>
	public bool isLoadngAnyTopping(RamenEditorPlacementDataSet pdataset){
		// Returns true as soon as one slot's object is still loading; slots with no matching
		// object are logged and skipped.
		for (int i=0; i<pdataset.ToppingSozaiPlaceDataList.Count; i++) {
			RamenEditorSozaiPlaceData ptop = pdataset.ToppingSozaiPlaceDataList[i];

			// 該当スロットのトッピングオブジェクト
			RamenEditorToppingObject toppingObj = getToppingObjectByPlaceNumber(ptop.PlaceNumber);
			if (toppingObj == null) {
				NetLog.Log.d("isLoadngAnyTopping/tObject==null");
			} else if (toppingObj.isLoading()) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// メモリの置いたトッピングをどんぶりに反映させる
	/// </summary>
	/// <param name="pdataset">トッピング置き場空間</param>
	public void dispWithPlacementDataSet(RamenEditorPlacementDataSet pdataset){
		// Every slot is first unrotated and hidden, so slots absent from the data set end up
		// hidden. Passing false keeps lastGraphicURL.
		for (int i=0; i<this.transform.childCount; i++) {
			RamenEditorToppingObject tObject = this.transform.GetChild(i).GetComponent<RamenEditorToppingObject>();
			tObject.transform.rotation = Quaternion.Euler(0, 0, 0);
			tObject.hide(false);	// ここで具材情報は予め取り扱い終わってるから吹き出しsprite名をここでクリアしてはいけない
		}

		for (int i=0; i<pdataset.ToppingSozaiPlaceDataList.Count; i++) {
			RamenEditorSozaiPlaceData ptop = pdataset.ToppingSozaiPlaceDataList[i];

			// 該当スロットのトッピングオブジェクト
			RamenEditorToppingObject toppingObj = getToppingObjectByPlaceNumber(ptop.PlaceNumber);
			if (toppingObj == null) {
				continue;
			}

			// UNAVAILABLE and AVAILABE hide the slot and clear its URL; any other status leaves it
			// hidden from the first loop.
			switch (ptop.Status) {
			case RamenEditorSozaiPlaceData.STATUS.UNAVAILABLE:
				toppingObj.transform.rotation = Quaternion.Euler(0, 0, 0);
				toppingObj.hide();
				break;
				
			case RamenEditorSozaiPlaceData.STATUS.AVAILABE:
				toppingObj.transform.rotation = Quaternion.Euler(0, 0, 0);
				toppingObj.hide();
				break;
				
			case RamenEditorSozaiPlaceData.STATUS.FILLED:

				// Both branches reattach and show the sprite with 45-degree rotation steps; only
				// the branch for a differing item id empties the slot first.
				if (lastAttachedID != ptop.Sozaidataref.ItemId) {	// 前回とトッピングが違ったら座標を再設定
					toppingObj.emptySozai();
					toppingObj.rotation = ptop.Rotation;
					toppingObj.attachSozai(ptop.Sozaidataref, ptop.Rotation);
					toppingObj.show();
					toppingObj.transform.rotation = Quaternion.Euler(0, 0, ((float)ptop.Rotation)*45.0f);
					// Depth is -12 minus ZIndex/1000: ZIndex 5 gives z -12.005, so a higher ZIndex
					// puts the slot at a more negative z.
					float fZindex = ptop.ZIndex * 0.001f;
					toppingObj.transform.localPosition = new Vector3(toppingObj.transform.localPosition.x, toppingObj.transform.localPosition.y, -12 - fZindex);
				} else {
					toppingObj.rotation = ptop.Rotation;
					toppingObj.attachSozai(ptop.Sozaidataref, ptop.Rotation);
					toppingObj.show();
					toppingObj.transform.rotation = Quaternion.Euler(0, 0, ((float)ptop.Rotation)*45.0f);
					float fZindex = ptop.ZIndex * 0.001f;
					toppingObj.transform.localPosition = new Vector3(toppingObj.transform.localPosition.x, toppingObj.transform.localPosition.y, -12 - fZindex);
				}

				break;
			}
		}
	}
}
