/*
 * Static helpers that stretch, align or copy NGUI sprite transforms in the ramen editor, plus a
 * plane mesh builder. Stretched sizes are derived from the UIRoot's manual height, scaled by the
 * screen aspect for width.
 */
using UnityEngine;

/// <summary>
/// RamenEditorの中にネストしているTransformを整形する処理
/// </summary>
public class RamenEditorTransformUtils {

	/// <summary>
	/// からの黄色帽にあらかじめ設定したScaleを撤廃して高さを与えます
	/// </summary>
	/// <param name="obj">佇まいを入れるkaraObj</param>
	public static void stretchRightEnd(GameObject obj, UIRoot _uiroot, float offsetW = 0) {
		// Width runs from the sprite's x to the right edge. With manual height 640 on a 1136 by
		// 640 screen the edge is 1136, so x 100 gives 1036 minus offsetW. Objects without a
		// UISprite are left untouched.
		UISprite tSprite = obj.GetComponent<UISprite>();
		if (tSprite == null) return;

		float limitX = (float)Screen.width / (float)Screen.height;
		float scaleX = _uiroot.manualHeight * limitX;
		float w = scaleX - tSprite.transform.localPosition.x - offsetW;
		Vector3 spriteScale = new Vector3(w, tSprite.cachedTransform.localScale.y, tSprite.cachedTransform.localScale.z);
		tSprite.cachedTransform.localScale = spriteScale;

		tSprite.MakePixelPerfect();	// サイズを合わせる
	}

	/// <summary>
	/// 黄色帽の高さの末端をスクリーンの外下まで伸ばす
	/// </summary>
	/// <param name="obj">from</param>
	public static void stretchBottomEnd(GameObject obj, UIRoot _uiroot, float offsetH = 0) {

		// There is no sprite check here, so obj must carry a UISprite. Height is the manual height
		// plus the sprite's y plus offsetH: 640 with y -200 gives 440.
		UISprite tSprite = obj.GetComponent<UISprite>();
		float limitY = _uiroot.manualHeight;
		float h = limitY + tSprite.transform.localPosition.y + offsetH;
		Vector3 spriteScale = new Vector3(tSprite.cachedTransform.localScale.x, h, tSprite.cachedTransform.localScale.z);
		tSprite.cachedTransform.localScale = spriteScale;
		tSprite.MakePixelPerfect();	// サイズを合わせる
	}

	/// <summary>
	/// 渡す参照方式のTransform位置に合わせます
	/// </summary>
	/// <param name="toObj">To object.</param>
	/// <param name="refObj">Reference object.</param>
	public static void fitTransform(GameObject toObj, GameObject refObj) {
		// Both objects must carry a UISprite; position and scale are copied, rotation is not.
		UISprite tSprite  = toObj.GetComponent<UISprite>();
		UISprite refTrans = refObj.GetComponent<UISprite>();
		tSprite.transform.localPosition = new Vector3(refTrans.transform.localPosition.x, refTrans.transform.localPosition.y, refTrans.transform.localPosition.z);
		tSprite.cachedTransform.localScale = new Vector3(refTrans.cachedTransform.localScale.x, refTrans.cachedTransform.localScale.y, refTrans.cachedTransform.localScale.z);

		tSprite.MakePixelPerfect();	// サイズを合わせる
	}

	/// <summary>
	/// 任意のゲームオブジェクト同士の位置を合わせます　回転やスケールは合わせません
	/// </summary>
	/// <param name="toObj">To object.</param>
	/// <param name="refObj">Reference object.</param>
	public static void fitGameObjectPosition(GameObject toObj, GameObject refObj) {
		toObj.transform.position = new Vector3(refObj.transform.position.x, refObj.transform.position.y, refObj.transform.position.z);
	}

	/// <summary>
	/// XY方向の座標を位置合わせします
	/// </summary>
	/// <param name="toObj">To object.</param>
	/// <param name="refObj">Reference object.</param>
	public static void fitGameObjectPositionXY(GameObject toObj, GameObject refObj) {
		// toObj keeps its own z, so its depth is unchanged.
		toObj.transform.position = new Vector3(refObj.transform.position.x, refObj.transform.position.y, toObj.transform.position.z);
	}

	/// <summary>
	/// 引数で指定した大きさでplaneのMeshを返す
	/// </summary>
	/// <returns>The plane mesh2.</returns>
	/// <param name="s">S.</param>
	public static Mesh CreatePlaneMesh(float s)
	{
		Mesh mesh = new Mesh();
		
		float f = s;
		// The vertices form a square 2s wide, centred on the origin in the XY plane. Each UV
		// corner matches its vertex, and the two triangles share the edge between vertices 1 and
		// 2.
		Vector3[] vertices = new Vector3[]{
			new Vector3(f, f, 0),
			new Vector3(f, -f, 0),
			new Vector3(-f, f, 0),
			new Vector3(-f, -f, 0)
		};
		Vector2[] uv = new Vector2[]{
			new Vector2(1, 1),
			new Vector2(1, 0),
			new Vector2(0, 1),
			new Vector2(0, 0)
		};
		int[] triangles = new int[]{
			0, 1, 2,
			2, 1, 3
		};
		
		mesh.vertices = vertices;
		mesh.uv = uv;
		mesh.triangles = triangles;
		return mesh;
	}
}
