using UnityEngine;

/// <summary>
/// 長タップ時に引数の通知メッセージを飛ばす
/// </summary>
public class LongTapDetect : MonoBehaviour {

	/// <summary>
	/// OnLongTappedを送信する先のメッセージを転記
	/// </summary>
	public GameObject targetObject;

	public string sendingMessage = "OnLongTapped";

	// 最初のタップ情報が保存された時間
	float tappingTime;
	// 長押ししきい値（秒）
	float tappingTimeThre = 0.7f;
	// 押されているか
	bool isPressDown;
	// もう処理した
	bool triggered;
	// タップした場所
	Vector3 tapdownPosition;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// 押されている
		if (isPressDown) {
			// 押された瞬間にデルタタイムを加算し、長押し判定する
			tappingTime += Time.deltaTime;
			if (!triggered) {
				// 長押し判定
				if (tappingTime >= tappingTimeThre) {
					triggered = true;

					// かぶりチェック
					float dis = Vector3.Distance(tapdownPosition, this.gameObject.transform.position);
					if (dis < 0.1f) {
						// In tower boss mode the message goes to the boss root, and targetObject
						// is not used.
						if (RamenEditorParam.usage == RamenEditorParam.USAGE.TOWERBOSS) {
							RamenEditorTowerBossRoot.instance.SendMessage(sendingMessage, this.gameObject);
						}else {
							targetObject.SendMessage(sendingMessage, this.gameObject);
						}
					}
				}
			}
		} else {
			// 押されていない
			// この辺の処理は OnPress(false) で通ってくる場合もある
			resetStatus();
		}		
	}
	
	void OnPress(bool ifPressDownNow) {
		// タップした場所を記憶
		isPressDown = ifPressDownNow;
		if (isPressDown) {
			// The object's own position is recorded, not the touch point. This lets the long-tap
			// check tell when the object has been dragged.
			tapdownPosition = this.gameObject.transform.position;
		}
	}
	
	void OnHover(bool isOver) {
	}

	/// <summary>
	/// 長押し検出を中断する
	/// </summary>
	public void KillLongTapCheck() {
		resetStatus();
	}

	/// <summary>
	/// Calling this while the press is held restarts the timer and allows the message to fire
	/// again.
	/// </summary>
	private void resetStatus() {
		isPressDown = false;
		tappingTime = 0;
		triggered = false;	// リリースされた時にフラグクリア (押された時の挙動はOnPress参照)
	}
}
