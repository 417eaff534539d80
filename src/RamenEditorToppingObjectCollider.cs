/*
 * Forwards presses on a topping's invisible tap area to the editor root for the current usage. A
 * press starts a drag from inside the bowl; a release clears the cursor and judges the drop.
 */
using UnityEngine;

/// <summary>
/// トッピング配置オブジェクト(タップ用の見えないオブジェクト)のタップ時の動き・ドロップ処理など
/// </summary>
public class RamenEditorToppingObjectCollider:MonoBehaviour {
	public RamenEditorToppingObject parentObject;

	void Start () {
	
	}
	
	void Update () {
	}

	/* マウス押された時の処理 */
	public void OnPress(bool b) {
		
		// Only the SAKUSEI and TOWERNORMAL usages react; any other usage ignores the press.
		switch (RamenEditorParam.usage){
		case RamenEditorParam.USAGE.SAKUSEI:
			if (b) {
				RamenEditorRoot.instance.isDragFromDonburiInside = true;
				RamenEditorRoot.instance.toppingTapped();
			} else {
				RamenEditorRoot.instance.setCursor(null);
				RamenEditorRoot.instance.judgeDrop();
			}
			break;

		case RamenEditorParam.USAGE.TOWERNORMAL:
			if (b) {
				RamenEditorTowerNormalRoot.instance.isDragFromDonburiInside = true;
				RamenEditorTowerNormalRoot.instance.toppingTapped();
			} else {
				RamenEditorTowerNormalRoot.instance.setCursor(null);
				RamenEditorTowerNormalRoot.instance.judgeDrop();
			}
			break;
		}
	}
}
