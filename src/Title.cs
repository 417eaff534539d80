/*
 * Title screen: shows the saved friend code and game version, starts loading on button press, and
 * offers a cache-clear flow and a hidden remote-log setup after repeated clicks.
 */
using UnityEngine;

public class Title : MonoBehaviour {
	
	private int clickCount = 0;
	public UILabel userId;
	
	public GameObject userIdBg;
	
	public UILabel versionId;
	
	string GetPref(string key) {
		string s = PlayerPrefs.GetString(key);
		return string.IsNullOrEmpty(s) ? "void" : s;
	}

	// Use this for initialization
	public void Start () {
		Transition.HideForce ();
		EndDialogManager.Instance.mEndDisabler.SetActive (false);
		Loader.Instance.backTitle = false;

		string userIdTemp = string.Empty;
		userId.text = string.Empty;
		versionId.text = string.Empty;

		userIdBg.SetActive (false);
		
		if(PlayerPrefs.HasKey(URLs.GetServerPrefix () + "FriendCode"))
		{
			userIdTemp = PlayerPrefs.GetString (URLs.GetServerPrefix () + "FriendCode");
			// Groups the code with commas: 123456789 becomes 123,456789 and then 123,456,789; the
			// second insert needs the stored code to have at least six characters.
			userIdTemp = userIdTemp.Insert (3, ",");
			userIdTemp = userIdTemp.Insert (7, ",");
			userId.text = "ID:" + userIdTemp;

			userIdBg.SetActive (true);
		}


		versionId.text = "Ver." + APIBase.GameVersion;
		


	}



	public void OnPressButton(object value) {
		Loader.Instance.PushScene("Loading", new RamenPacket(string.Empty));
	}

	private void OnClickShowClearCache() {
		// Fires only on exactly the twentieth click; later clicks do nothing more.
		if (++clickCount == 20) {
			string host = PlayerPrefs.GetString("__host", string.Empty);
			InputDialog.Show(string.Empty, host, (string ip) => {
				if (string.IsNullOrEmpty(ip)) return;
				NetLog.Log.Enabled = true;
				// The entered host is saved for next time only after a successful connection; on
				// failure logging is switched off again.
				NetLog.Log.StartRemoteLogEz(ip, (bool iConnected) => {
					NetLog.Log.d("Title.OnClickShowClearCache, connected = ", iConnected);
					if (iConnected) {
						PlayerPrefs.SetString("__host", ip);
					} else {
						NetLog.Log.Enabled = false;
					}
				});
			}, 14);
		}
	}

	private void PushTransfer() {
		LoadTransfer();
	}
	
	private void LoadTransfer() {
		
		Loader.Instance.isTransfer = true;
		Loader.Instance.firstLogin = false;
		Transition.Show();
		
		ServerConnector.Instance.StartLogin(0);
		
		Loader.Instance.PushScene("Transfer", new RamenPacket(string.Empty));
	}

	private void OnClickClearCacheButton() {
		QueryDialog.Show("キャッシュクリアしますか？\nアイコンやキャラクターなどのダウンロードしたキャッシュを全て削除します。\n\nユーザーデータは一切削除されません。",
		                 OnCloseQueryDialog, true);
	}

	private void OnCloseQueryDialog(bool iPositive) {
		if (iPositive) {
			DialogApiProcessing.Show(OnShownDialogApiProcessing, "キャッシュクリア中…");
		}
	}

	private void OnShownDialogApiProcessing() {
		// Only records a flag for later clean-up; nothing is deleted in this method, and Save
		// writes the flag out at once.
		PlayerPrefs.SetInt("CleanCache", 1);
		PlayerPrefs.Save();
		DialogApiProcessing.Hide();
		MessageDialog.ShowMessage("キャッシュクリアしました");
	}
}
