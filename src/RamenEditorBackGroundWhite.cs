/*
 * Sizes this sprite once at start to fill the UI's manual height and to reach from its own x
 * position to the screen's right edge; it does nothing when uiRoot is unset.
 */
using UnityEngine;

public class RamenEditorBackGroundWhite : MonoBehaviour {
	
	public UIRoot uiRoot;

	void Start () {
		
		if (uiRoot == null) {
			return;
		}
		
		UISprite sp = this.gameObject.GetComponent<UISprite>();
		float limitX = (float)Screen.width / (float)Screen.height;
		float scaleX = uiRoot.manualHeight * limitX;
		float w = scaleX - sp.transform.localPosition.x;
		float h = uiRoot.manualHeight;
		float z = sp.cachedTransform.localScale.z;
		Vector3 spriteScale = new Vector3(w, h, z);
		sp.cachedTransform.localScale = spriteScale;
		sp.MakePixelPerfect();	// サイズを合わせる
	}
	
	void Update () {
	}
}
