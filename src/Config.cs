/*
 * Runs the settings screen. Start finds the eight check boxes under this object by name, hides the
 * Google Play sign-in button unless the app runs on Android and the server flag is on, and turns
 * the server's quiet-hours string into the push label text. Each time the scene is shown,
 * initialize copies the stored ClientData flags into the boxes. Each click handler flips one box,
 * writes the new value back to ClientData and sets isChanged, and OnHideScene saves ClientData
 * only when isChanged is set. Cache clearing is a chain of callbacks: a confirm dialog, then a
 * progress dialog, then a message dialog.
 */
using System;
using System.Collections;
using UnityEngine;

public class Config : SceneController, APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Start overwrites these public fields by searching for fixed child names, so anything
	/// assigned in the Inspector is replaced.
	/// </summary>
	public ConfigCheckBox checkBoxBGM;
	public ConfigCheckBox checkBoxSE;
	public ConfigCheckBox checkBoxSoup;
	public ConfigCheckBox checkBoxSoldOut;
	public ConfigCheckBox checkBoxStamina;
	public ConfigCheckBox checkBoxNotPush;
	public ConfigCheckBox checkBoxDelivery;
	public ConfigCheckBox checkBoxTower;
	/// <summary>
	/// Set by any check box click and cleared by initialize; OnHideScene reads it to decide whether
	/// ClientData is saved.
	/// </summary>
	private bool isChanged;
	public GameObject signButton;

	/// <summary>
	/// Frame counter for the sign-button refresh in Update; it climbs to 21 and then goes back to
	/// 0.
	/// </summary>
	private int frameCnt;

	public UILabel pushLabel;

	private void Start()
	{
		// Each lookup needs a descendant with this exact name that carries a ConfigCheckBox
		// component.
		this.checkBoxBGM = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_BGM").GetComponent<ConfigCheckBox>();
		this.checkBoxSE = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_SE").GetComponent<ConfigCheckBox>();
		this.checkBoxSoup = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_Soup").GetComponent<ConfigCheckBox>();
		this.checkBoxSoldOut = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_SoldOut").GetComponent<ConfigCheckBox>();
		this.checkBoxNotPush = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_NotPush").GetComponent<ConfigCheckBox>();
		this.checkBoxStamina = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_Stamina").GetComponent<ConfigCheckBox>();
		this.checkBoxDelivery = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_Delivery").GetComponent<ConfigCheckBox>();
		this.checkBoxTower = SGUtils.FindRecursive(base.gameObject, "ConfigCheckBox_Tower").GetComponent<ConfigCheckBox>();
		
		// Sets the sprite once at start so the button matches the current sign-in state before
		// Update first refreshes it.
		this.SetSignButtonSprite();
		
		// The sign button stays visible only when APIBase.EXEC_ON_ANDROID is true and the server
		// flag fs_gpg_signin_button is true; the flag counts as false when it is absent.
		if (!APIBase.EXEC_ON_ANDROID || !StatusAccessor.Status.ServerStatus.GetBool("fs_gpg_signin_button", false))
		{
			this.signButton.SetActive(false);
		}

		// If the setting is empty or missing, pushLabel keeps its existing text.
		string sData = StatusAccessor.Status.ServerStatus.GetString("push_notification_settings", string.Empty);
		if(sData != string.Empty)
		{
			// Only the first ';'-separated segment is read: its first seven characters are
			// skipped, and the next eight digits are read as HHMM start followed by HHMM end.
			string[] sPush = sData.Split(';');
			string sTimes = sPush[0].Substring(7);

			int iStart = Int32.Parse(sTimes.Substring(0, 4));
			int iEnd = Int32.Parse(sTimes.Substring(4, 4));
			string sStart = string.Empty;
			string sEnd = string.Empty;
			// Worked example: sTimes "22000730" gives h1 22, m1 0, h2 7, m2 30, so sStart is
			// "PM10:00" and sEnd is "AM7:30".
			int h1 = Int32.Parse(sTimes.Substring(0, 2));
			int m1 = Int32.Parse(sTimes.Substring(2, 2));
			int h2 = Int32.Parse(sTimes.Substring(4, 2));
			int m2 = Int32.Parse(sTimes.Substring(6, 2));
			// An hour of 12 or more gets the PM prefix and has 12 taken off, so 12:05 becomes
			// "PM0:05"; a minute below 10 gets a leading zero.
			if(h1 >= 12) {
				sStart = "PM" + (h1 - 12).ToString() + ":" + (m1 < 10 ? "0" : string.Empty) + m1.ToString();
			} else {
				sStart = "AM" + h1.ToString() + ":" + (m1 < 10 ? "0" : string.Empty) + m1.ToString();
			}
			if(h2 >= 12) {
				sEnd = "PM" + (h2 - 12).ToString() + ":" + (m2 < 10 ? "0" : string.Empty) + m2.ToString();
			} else {
				sEnd = "AM" + h2.ToString() + ":" + (m2 < 10 ? "0" : string.Empty) + m2.ToString();
			}
			// The label joins start and end with a full-width tilde and adds a fixed Japanese
			// suffix.
			this.pushLabel.text = sStart + "～" + sEnd + "まで通知しない";
		}
	}

	private void Update() {
		this.frameCnt++;
		// Polls the sign-in state every 21 frames, because OnClickSignButton does not update the
		// sprite itself.
		if (this.frameCnt > 20) {
			this.SetSignButtonSprite();
			this.frameCnt = 0;
		}
	}

	/// <summary>
	/// Returns a fixed music name for this scene through the SceneController override.
	/// </summary>
	protected override string GetSoundName() {
		return "bgm06_system";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		NetLog.Log.d("Config.OnShowScene");
		// Reads the stored settings again on every showing, so the boxes reflect ClientData rather
		// than how they last looked on screen.
		this.initialize();
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
		NetLog.Log.d("Config.OnPushScene");
		// Deactivates the whole scene root while another scene is pushed on top.
		this.GetRootGameObject().SetActive(false);
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		NetLog.Log.d("Config.OnHideScene isChanged?:", this.isChanged);
		// Saves at most once per visit, and only if a box was clicked; a box clicked back to its
		// first value still counts as a change.
		if (this.isChanged)
		{
			StatusAccessor.Status.MyStatus.ClientData.Save();
		}
		this.ClearStatus();
	}
	
	public override void OnPopScene(RamenPacket packet)
	{
		NetLog.Log.d("Config.OnPopScene");
	}
	
	public override void ClearStatus()
	{
	}
	
	private void initialize()
	{
		// Clears the dirty flag at the start of each showing, so the save in OnHideScene reflects
		// only this visit's clicks.
		this.isChanged = false;

		NetLog.Log.d("ClientData GET BGM >>>", StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Bgm, true));
		NetLog.Log.d("ClientData GET SE  >>>", StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Se, true));

		// Each flag counts as true when ClientData has no entry for it.
		this.checkBoxBGM.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Bgm, true));
		this.checkBoxSE.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Se, true));
		this.checkBoxSoup.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Soup, true));
		this.checkBoxSoldOut.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.SoldOut, true));
		this.checkBoxStamina.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Stamina, true));
		this.checkBoxNotPush.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.NotPush, true));
		this.checkBoxDelivery.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.DeliveryPush, true));
		this.checkBoxTower.SetFlag(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.TowerRamenSoldOutPush, true));
		
		// The transition is hidden only after every box has been filled in.
		Transition.Hide(0L);
	}

	private void OnClickCloseButton()
	{
		this.RemoveSelf(null);
	}
	
	private void OnClickClearCacheButton()
	{
		// The dialog's answer arrives in OnCloseQueryDialog.
		QueryDialog.Show("キャッシュクリアしますか？\nアイコンやキャラクターなどのダウンロードしたキャッシュを全て削除します。\n\nユーザーデータは一切削除されません。", new QueryDialog.OnCloseDelegate(this.OnCloseQueryDialog), true);
	}
	
	private void OnCloseQueryDialog(bool iPositive)
	{
		// If the user declines, nothing happens.
		if (iPositive) {
			// The clearing itself runs in OnShownDialogApiProcessing, once the progress dialog
			// reports that it is shown.
			DialogApiProcessing.Show(new BaseDialog.OnShownDialogDelegate(this.OnShownDialogApiProcessing), "キャッシュクリア中…");
		}
	}
	
	private void OnShownDialogApiProcessing()
	{
		// This only sets a CleanCache value of 1 in PlayerPrefs and saves it; nothing in this
		// class deletes files.
		PlayerPrefs.SetInt("CleanCache", 1);
		PlayerPrefs.Save();

		DialogApiProcessing.Hide();
		// When the user closes the message, the Loader is told to clear and go back to the title,
		// and ServerConnector is cleared.
		MessageDialog.ShowMessage("キャッシュクリアしました。\nタイトルに戻りますので、ログインし直してください。", delegate(Component aSender, Hashtable aData) {
			Loader.Instance.PleaseClear = true;
			Loader.Instance.backTitle = true;
			ServerConnector.Instance.Clear();
		}, false, null);
	}

	
	private void OnClickCheckBoxBGM()
	{
		// Every toggle handler works the same way: it inverts the box's current flag, shows it,
		// marks isChanged and writes it to ClientData, so the new value comes from the box and not
		// from ClientData.
		bool flag = !this.checkBoxBGM.GetFlag();
		this.checkBoxBGM.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.Bgm, flag);

		// BGM and SE are also copied to PlayerPrefs as the strings "true" or "false" and applied
		// to SoundManager at once; the other toggles only update ClientData.
		PlayerPrefs.SetString("BGM", flag ? "true" : "false");
		
		SoundManager.EnableBGM = flag;
		NetLog.Log.d("ClientData SET BGM >>>", flag);
	}
	
	private void OnClickCheckBoxSE()
	{
		bool flag = !this.checkBoxSE.GetFlag();
		this.checkBoxSE.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.Se, flag);
		
		// Copied to PlayerPrefs and SoundManager the same way as BGM.
		PlayerPrefs.SetString("SE", flag ? "true" : "false");
		
		SoundManager.EnableSE = flag;
		NetLog.Log.d("ClientData SET SE  >>>", flag);
	}
	
	private void OnClickCheckBoxSoup()
	{
		bool flag = !this.checkBoxSoup.GetFlag();
		this.checkBoxSoup.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.Soup, flag);
		
		NetLog.Log.d("ClientData SET Soup  >>>", flag);
	}
	
	private void OnClickCheckBoxSoldOut()
	{
		bool flag = !this.checkBoxSoldOut.GetFlag();
		this.checkBoxSoldOut.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.SoldOut, flag);
		
		NetLog.Log.d("ClientData SET SoldOut  >>>", flag);
	}

	private void OnClickCheckBoxStamina()
	{
		bool flag = !this.checkBoxStamina.GetFlag();
		this.checkBoxStamina.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.Stamina, flag);
		
		NetLog.Log.d("ClientData SET Stamina  >>>", flag);
	}

	private void OnClickCheckBoxNotPush()
	{
		bool flag = !this.checkBoxNotPush.GetFlag();
		this.checkBoxNotPush.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.NotPush, flag);
		
		NetLog.Log.d("ClientData SET NotPush >>>", flag);
	}

	private void OnClickCheckBoxDelivery()
	{
		bool flag = !this.checkBoxDelivery.GetFlag();
		this.checkBoxDelivery.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.DeliveryPush, flag);

		NetLog.Log.d("ClientData SET Delivery >>>", flag);
	}

	private void OnClickCheckBoxTower()
	{
		bool flag = !this.checkBoxTower.GetFlag();
		this.checkBoxTower.SetFlag(flag);
		this.isChanged = true;
		StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.TowerRamenSoldOutPush, flag);
		NetLog.Log.d("ClientData SET Tower >>>", flag);
	}

	private void OnClickSignButton()
	{
		// Switches Play Services sign-in; the Update poll changes the button sprite later, not
		// this handler.
		if (PlayServicesBinder.IsSignedIn())
		{
			PlayServicesBinder.SignOut();
		}
		else
		{
			PlayServicesBinder.SignIn();
		}
	}
	
	private void OnClickTransferButton()
	{
		// Pushes the Transfer scene with an empty packet; while it is on top, this scene's
		// OnPushScene hides the root.
		RamenPacket ramenPacket = new RamenPacket(string.Empty);
		Loader.Instance.PushScene("Transfer", ramenPacket);
	}
	
	public void SetSignButtonSprite()
	{
		// The two sprite names differ only in the signin or signout ending.
		if (PlayServicesBinder.IsSignedIn())
		{
			this.signButton.GetComponent<UISprite>().spriteName = "set_btn_signout";
		}
		else
		{
			this.signButton.GetComponent<UISprite>().spriteName = "set_btn_signin";
		}
	}

	private void OnRacoinButton()
	{
		// Passes this object as the handler, so the result comes back through APIEventHandler.
		APIPlatformSaGetRacoinInfo.Exec(this);
	}

	#region interface implementations

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// For this API's sender, shows the paid and free balances from
		// APIPlatformSaGetRacoinInfo's static fields whatever iSuccess is; other senders are
		// ignored.
		if (iSender is APIPlatformSaGetRacoinInfo)
		{
			MessageDialog.ShowMessage("有料分：" + APIPlatformSaGetRacoinInfo.Racoin + "\n無料分：" + APIPlatformSaGetRacoinInfo.RacoinFree);
		}
	}

	#endregion // interface implementations
}
