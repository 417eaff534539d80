/*
 * Runs the main header and footer UI. MainButtonMessage turns a press followed by a release that
 * barely moves into a SendMessage call. MainUI's OnPressButton takes a pressed button's GameObject
 * and, by its name, opens a scene, a dialog or the training sheet. Start registers for status and
 * banner notifications; status changes refresh the labels, the experience gauge, the badges and
 * the button images. The ButtonInit coroutine fills the button list that GetButton, ButtonActive
 * and the badge helpers read. The processingOnPress_ flag blocks overlapping presses until the
 * requested scene becomes active or TIME_LIMIT passes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool includeChildren;
	private Vector3 lastPosition_;
	/// <summary>
	/// This is the largest distance Input.mousePosition may move between press and release for the
	/// release to count as a tap; a release 30 pixels away sends nothing.
	/// </summary>
	private float kDistance = 24.0f;

	void OnPress (bool isPressed)
	{
		// A disabled component ignores both the press and the release, so a press recorded earlier
		// never sends once the component is disabled.
		if (enabled) {
			if (isPressed) {
				Vector3 pos = Input.mousePosition;
				lastPosition_ = new Vector3 (pos.x, pos.y, pos.z);
			} else if (Vector3.Distance (lastPosition_, Input.mousePosition) < kDistance) {
				Send ();
			}
		}
	}

	
	private void Send ()
	{
		// Without a method name nothing is sent. An unset target falls back to this object and is
		// stored back into the field.
		if (string.IsNullOrEmpty (functionName))
			return;
		if (target == null)
			target = gameObject;

		if (includeChildren) {
			// GetComponentsInChildren also returns target itself, so the target gets the message
			// along with each active descendant. The sender argument is always this button's
			// GameObject, and DontRequireReceiver lets objects without the method ignore it.
			Transform[] transforms = target.GetComponentsInChildren<Transform> ();
			for (int i = 0, imax = transforms.Length; i < imax; ++i) {
				Transform t = transforms [i];
				t.gameObject.SendMessage (functionName, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		} else {
			target.SendMessage (functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}


public class MainUI : SceneController
{
	/// <summary>
	/// Start registers for ShowBanner, HideBanner and UpdateBanner, whose values match the handlers
	/// OnShowBanner, OnHideBanner and OnUpdateBanner.
	/// </summary>
	public const string UpdateContents = "OnUpdateContents";
	public const string ShowBanner = "OnShowBanner";
	public const string HideBanner = "OnHideBanner";
	public const string UpdateBanner = "OnUpdateBanner";

	/// <summary>
	/// The unit is milliseconds, because WaitActive compares this with a difference of
	/// GetEpochMills values. After 2000 the press lock is released even if the scene never became
	/// active.
	/// </summary>
	private const int TIME_LIMIT = 2000;		// 応答がない最大時間
	
	public UILabel ShopName = null;
	public UILabel ShopLevel = null;
	public UILabel Gold = null;
	public UILabel Coin = null;
	public ExpGauge ExpGauge = null;
	public GameObject banner = null;
	public BannerController bannerController = null;
	public GameObject mission = null;
	public GameObject cheatSheetPrefab = null;
	public UICamera uiCamera = null;
	public Medals medals = null;
	
	/// <summary>
	/// This starts true, so the ButtonActive = false in ButtonInit counts as a change and really
	/// disables every button.
	/// </summary>
	private bool buttonActive_ = true;
	private bool isFirst_ = true;
	/// <summary>
	/// This is set while a press is handled. OnPressButton's finally clears it unless a scene push
	/// started, in which case WaitActive clears it.
	/// </summary>
	private bool processingOnPress_ = false;
	/// <summary>
	/// This holds the one live training sheet; while it is non-null, ShowCheatSheet refuses to
	/// create another.
	/// </summary>
	private GameObject cheatSheet_ = null;
	private List<SGButton> buttonList_ = null;
	private GameObject Header;
	private GameObject Footer;
	public Transform buttons;
	public GameObject infomation;
	
	protected override string GetSoundName ()
	{
		return "NONE";
	}
	
	void Start ()
	{
		NotificationCenter.DefaultCenter.AddObserver (this, "OnChangeStatus");
		NotificationCenter.DefaultCenter.AddObserver (this, ShowBanner);
		NotificationCenter.DefaultCenter.AddObserver (this, HideBanner);
		NotificationCenter.DefaultCenter.AddObserver (this, UpdateBanner);

		// The coroutine is started by name so that it can wait a frame before it collects the
		// child buttons.
		StartCoroutine ("ButtonInit");
	}
	
	public override void ClearStatus ()
	{
		HideCheatSheet ();
	}
	
	public void OnChangeStatus (NotificationCenter.Notification  notification)
	{
		MyStatus status = StatusAccessor.Status.MyStatus;
		ShopName.text = status.NickName;
		// Level-up is found by comparing with the level still shown in the label, before the label
		// is overwritten below, so the label must hold an integer for int.Parse.
		if (status.Level > int.Parse (ShopLevel.text)) {		//レベルアップ
			SetTrainingIcons();
			SetBossButton(false);
		}
		if(Loader.Instance.Main != null) {
			// If the server value is missing the threshold is 0, so every level gets the first
			// sprite.
			if(status.Level >= StatusAccessor.Status.ServerStatus.GetInt("delivery_playable_level",0)) {
				Loader.Instance.Main.GetComponent<Main>().deliveryButton.spriteName = "unei_ui_btn_demae0";
			}else {
				Loader.Instance.Main.GetComponent<Main>().deliveryButton.spriteName = "unei_ui_btn_demae1";
			}
		
			Loader.Instance.Main.GetComponent<Main>().towerButton.SetActive(APITowerGetEvent.IsEntry);
		}
		ShopLevel.text = status.Level.ToString ();
		// The float casts avoid integer division: Exp 150, BaseExp 100 and NextExp 200 give
		// (150-100)/(200-100) = 0.5.
		ExpGauge.Value = (float)(status.Exp - status.BaseExp) / (float)(status.NextExp - status.BaseExp);
		Gold.text = status.Gold.ToString ();
		Coin.text = status.Coin.ToString ();

		if (mission != null) {
			mission.GetComponent<MissionTicker> ().UpdateLabel ();
		}
		if(infomation != null) {
			infomation.GetComponent<InfomationTicker>().UpdateLabel();
		}

		if (medals != null)
			medals.ShowMedals(false);
		
		UpdateBadges ();
	}
	
	public SGButton GetButton (string buttonName)
	{
		// This returns the first button with that name, or null when none matches.
		return buttonList_.Find ((SGButton btn) => btn.name == buttonName);
	}

	public void OnShowBanner(NotificationCenter.Notification  notification)
	{
		if (banner != null) {
			banner.SetActive(true);
			// The banner shows either the mission ticker or the information ticker, never both.
			// Once banner is set, mission and infomation must be set too.
			bool isMission = Mission.Instance.IsTickerDisplayed;
			mission.SetActive(isMission);
			infomation.SetActive(!isMission);
		}
	}
	public void OnHideBanner(NotificationCenter.Notification  notification)
	{
		if (banner != null) {
			banner.SetActive(false);
			mission.SetActive(false);
			infomation.SetActive(false);
		}
	}

	public void OnUpdateBanner()
	{
		if (bannerController != null) {
			bannerController.UpdateBanner();
		}
	}

	public bool ButtonActive {
		
		get {
			return buttonActive_;
		} 
		
		set {
			// The setter acts only on a change. It enables or disables all buttons, then
			// SetButtonActive may force e_btn off by level, and then it recolours the banner.
			if (buttonActive_ != value) {
				buttonActive_ = value;
				foreach (SGButton btn in buttonList_) {
					btn.isEnabled = buttonActive_;
				}
				SetButtonActive(buttonActive_);
				ColoringUtil.UpdateColor (banner, value, null);
			}
		}
	}
	
	private void SetButtonActive(bool enabled)
	{
		SGButton btn = GetButton ("e_btn");
		if (btn != null) {
			// Below the server's minimum level (100 if unset), e_btn stays disabled and its Normal
			// child is greyed, whatever enabled says.
			int minLevel = StatusAccessor.Status.ServerStatus.GetInt ("syugyo_min_level", 100);
			if (StatusAccessor.Status.MyStatus.Level >= minLevel) {
				btn.isEnabled = enabled;
			} else {
				btn.isEnabled = false;
				ColoringUtil.UpdateColor(btn.gameObject, false, new string[] { "Normal" });
			}
		}
	}
	
	public void OnPressButton (object value)
	{
		// This records whether WaitActive now owns clearing processingOnPress_.
		bool waiting = false;
		// A second press is dropped while the first is still being handled.
		if (processingOnPress_) return;
		processingOnPress_ = true;
		try {
			if (!buttonActive_) {
				return;
			}
			
			var gameObject = value as GameObject;
			if (gameObject == null) {
				return;
			}
			
			string sceneName = string.Empty;
			
			// These early returns skip buttons whose scene is already current or already on the
			// scene stack.
			if (gameObject.name == "a_BtnMyShop" && Loader.Instance.CurrentScene.name == "Main") {
				return;
			}
			if (gameObject.name == "b_BtnShop") {
				GameObject go = Loader.Instance.SceneStack.Find( ( GameObject scene ) => scene.name.Equals("ShopInfo") );
				if(go != null) { return; }
			}
			if(gameObject.name == "g_BtnFriend") {
				GameObject go = Loader.Instance.SceneStack.Find( (GameObject scene)=> {
				
					if(scene.name == "RamenFriends") {
						return true;
					}
					return false; 
				});
				if(go != null) { return; }
			}
			
			if(gameObject.name == "c_BtnGacha") {
				GameObject go = Loader.Instance.SceneStack.Find( ( GameObject scene ) => scene.name.Equals("RamenGacha") );
				if(go != null) { return; }
			}

			// One packet is shared by every branch and by the scene push below.
			RamenPacket packet = new RamenPacket(string.Empty, null);
			string name = gameObject.name;
			switch (name) {
			case "a_BtnMyShop":
			{
				V2Tutorial.Act("action_click_footer_myshop");
				if (Loader.Instance.CurrentScene.name == "RamenEditor" && RamenEditorRoot.instance != null) {
					// エディタ画面のときは確認ダイアログを出す
					RamenEditorRoot.instance.OpenQuitConfirmDialog(false, (owner, hash) => {
						if ((hash["result"] as string) == "YES") {
							Loader.Instance.PopAll(packet);
						}
					});
				}
				else {
					packet.SetValue("key_push_scene_name", "Main");
					Loader.Instance.PopAll(packet);
				}
				break;
			}
			case "b_BtnShop":
			{
				sceneName = "ShopInfo";
				V2Tutorial.Act("action_click_footer_shopinfo");
				break;
			}

			// b_BtnLabor opens the same scene with the same tutorial action as b_BtnShop.
			case "b_BtnLabor":
			{
				sceneName = "ShopInfo";
				V2Tutorial.Act("action_click_footer_shopinfo");
				break;
			}
							
			case "c_BtnGacha":
			{
				sceneName = "RamenGacha";
				V2Tutorial.Act("action_click_footer_gacha");
				break;
			}
				
			case "d_BtnStore":
			{
				sceneName = "RamenShop";
				V2Tutorial.Act("action_click_footer_shop");
				break;
			}

			case "f_BtnOther":
			{
				Menu.Show();
				V2Tutorial.Act("action_click_footer_menu");
				break;
			}
				
			case "g_BtnFriend":
			{
				V2Tutorial.Act("action_click_footer_friend");
				GameObject obj;
				obj = Instantiate (Resources.Load ("RamenFriendsDialog")) as GameObject;
				DialogManager.Instance.Show (null, obj);
				break;
			}
							
			case "h_BtnMission":
			{
				sceneName = "Mission";
				break;
			}
							
			case "i_BtnPot":
			{
				sceneName = "SynthPot";
				break;
			}

			case "j_BtnHelp":
			{
				OpenBrowser.Open( "http://help.example/help/index.html");
				break;
			}
			case "k_BtnTitle":
			{
				EndDialogManager.Instance.Show( DialogEndQuery.TYPE.TITLE_BACK );
				break;
			}
			case "BtnCoin":
			{
				sceneName = "BuyRacoin";
				break;
			}
			case "Mission":
			{
				sceneName = "Mission";
				break;
			}
			case "ViewMedals":
				DialogMedals.Show();
				break;
			case "BtnBoss": {
				if (GetBossButtonEnable()) {
					sceneName = "BossList";
				} else {
					// A locked boss button shows the required level and returns; the finally block
					// still clears the press lock.
					int level = StatusAccessor.Status.ServerStatus.GetInt("rb_playable_level", 0);
					MessageDialog.ShowMessage("スペシャルゲストをもてなせるのは\nレベルが" + level + "になってからです。");
					return;
				}
				break;
			}
			case "BtnTraining":
			{
				OnPressCheatSheetButton(value);
				break;
			}
			default:
				break;
			}
			// Loader.Instance is tested with Unity's object truth check. A scene is pushed only
			// when it differs from the current one.
			if (string.IsNullOrEmpty (sceneName) == false && Loader.Instance && Loader.Instance.CurrentScene.name != sceneName) {
				if (Loader.Instance.CurrentScene.name == "RamenEditor" && RamenEditorRoot.instance != null) {
					// In the editor, the push and WaitActive run only after the user answers YES
					// in the dialog.
					RamenEditorRoot.instance.OpenQuitConfirmDialog(false, (owner, hash) => {
						if ((hash["result"] as string) == "YES") {
							Loader.Instance.PopAndPush (sceneName, packet);
							StartCoroutine(WaitActive (sceneName));
							waiting = true;
						}
					});
				} else {
					Loader.Instance.PopAndPush (sceneName, packet);
					StartCoroutine(WaitActive (sceneName));
					waiting = true;
				}
			}
		}
		finally {
			// Every path that started no wait releases the lock here, including the early returns.
			if (waiting == false) {
				processingOnPress_ = false;
			}
		}
	}

	/// <summary>
	/// The pressed button stays disabled while its sheet is open; the sheet's OnClose enables it
	/// again.
	/// </summary>
	public void OnPressCheatSheetButton(object value)
	{
		GameObject gameObject = value as GameObject;
		if (gameObject != null) {
			SGButton btn = gameObject.GetComponent<SGButton> ();
			if (ShowCheatSheet (btn)) {
				if (btn != null) {
					btn.isEnabled = false;
				}
			}
		}
	}
	
	public bool ShowCheatSheet(SGButton btn)
	{
		// It returns false with no prefab, when a sheet is already open, in the listed scenes, or
		// when the tutorial flag is not set. Only a true result disables the caller's button.
		if (cheatSheetPrefab == null || cheatSheet_ != null) {
			return false;
		}

		if (Loader.Instance.CurrentScene.name == "BossDetail") {
			return false;
		}

		if (Loader.Instance.CurrentScene.name == "BossList") {
			return false;
		}

		if (Loader.Instance.CurrentScene.name == "RamenEditorMotenashi") {
			return false;
		}

		if (!StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Tutorial, false)) {
			return false;
		}
		if (Loader.Instance.CurrentScene.name == "LaborEvolve" || Loader.Instance.CurrentScene.name == "LaborTraining") {
			return false;
		}

				// The sheet is parented under the CheatSheet object found below the Loader, and
				// its scale is reset to one after parenting.
				GameObject cs = SGUtils.FindRecursive (Loader.Instance.gameObject, "CheatSheet");

				cheatSheet_ = Instantiate (cheatSheetPrefab) as GameObject;
				Transform t = cheatSheet_.transform;
				t.parent = cs.transform;
				t.localScale = Vector3.one;
				t.localPosition = new Vector3 (0.0f, 915.0f, 0.0f);
		TrainingCheatSheet trainingCheatSheet = cheatSheet_.GetComponent<TrainingCheatSheet>();
		if (trainingCheatSheet != null) {
			trainingCheatSheet.OnClose = delegate {
				if (btn != null) {
					btn.isEnabled = true;
				}
			};
		}

		return true;
	}
	
	
	public void HideCheatSheet()
	{
		if (cheatSheet_ != null) {
			// Clearing the field lets ShowCheatSheet create a new sheet right away, even though
			// Destroy finishes at the end of the frame.
			Destroy (cheatSheet_);
			cheatSheet_ = null;
		}
	}

	/// <summary>
	/// This polls once a frame until the named scene is active or TIME_LIMIT milliseconds have
	/// passed, then releases the press lock either way.
	/// </summary>
	private IEnumerator WaitActive(string iSceneName)
	{
		var started = APIBase.GetEpochMills();
		
		while (true) {
			if (SceneController.ActiveSceneName == iSceneName)
				break;
			if (APIBase.GetEpochMills() - started >= TIME_LIMIT)
				break;
			yield return null;
		}
		processingOnPress_ = false;
	}
	
	public static void UpdateBadges ()
	{
		// Being static, it finds the instance through Loader.Instance.MainUI, so callers need no
		// reference.
		MainUI mainUI = Loader.Instance.MainUI.GetComponent<MainUI>();
		if (mainUI == null)
			return;

		MyStatus status = StatusAccessor.Status.MyStatus;
		
		mainUI.setBadge ("g_BtnFriend", status.FriendReqCount);
		// ボスの救出申請数
		mainUI.setBadge("BtnBoss", GetBossButtonEnable() ? status.BossReqCount : 0);
		// メニュー
		mainUI.setBadge ("f_BtnOther", status.PresentBoxCount + status.ItemBoxNum + status.ThanksGachaCount + StatusAccessor.Status.Master.ClientMissionList.NewCount);
		
	}
	
	private void setBadge (string buttonName, int value)
	{
		SGButton button = GetButton (buttonName);
		
		// Buttons without a badge, or that are missing, are skipped.
		if (button != null && button.badge != null) {
			button.badge.Show (value);
		}
	}

	private void SetTrainingIcons()
	{
		SGButton button = GetButton ("BtnCheatSheet");
		if (button != null) {
			button.LoadNormalImage(URLs.TrainingURL + "training_icon/training_memo_btn.png");
		}
		button = GetButton ("BtnTraining");
		if (button != null) {
			// This uses the same server minimum as SetButtonActive: levels below it get the
			// alternate normal image, with the same selected image.
			int minLevel = StatusAccessor.Status.ServerStatus.GetInt ("syugyo_min_level", 100);
			if (StatusAccessor.Status.MyStatus.Level >= minLevel) {
				button.LoadNormalImage(URLs.TrainingURL + "training_icon/training_main_btn.png");
				button.LoadSelectedlImage(URLs.TrainingURL + "training_icon/training_main1_btn.png");
			} else {
				button.LoadNormalImage(URLs.TrainingURL + "training_icon/training_main2_btn.png");
				button.LoadSelectedlImage(URLs.TrainingURL + "training_icon/training_main1_btn.png");
			}
		}
	}


	private static bool GetBossButtonEnable()
    {
        int level = StatusAccessor.Status.ServerStatus.GetInt("rb_playable_level", 0);
        // The boss is usable only when boss status allows it and the level reaches the threshold;
        // with the key missing the threshold is 0.
        return StatusAccessor.Status.BossStatus.BossEnable && (StatusAccessor.Status.MyStatus.Level >= level);
    }


    public static void SetBossButton(bool isDefeat)
	{
		MainUI mainUI = Loader.Instance.MainUI.GetComponent<MainUI>();
		if (mainUI == null)
			return;
		SGButton button = mainUI.GetButton ("BtnBoss");
		if (button == null)
			return;
		bool enable = GetBossButtonEnable ();
		if (enable) {
			// isDefeat picks the resource name. The Normal child is raised to 10 for the boss icon
			// and 2.5 for the lock icon, and Frame shows only when usable.
			button.LoadNormalImage (URLs.GetBossIconURL (StatusAccessor.Status.BossStatus.GetResourceName (null, null, isDefeat)));
			button.transform.FindChild ("Normal").localPosition = new Vector3 (0.0f, 10.0f, 6.0f);
		} else {
			button.LoadNormalImage (URLs.GetBossLockIconURL ());
			button.transform.FindChild ("Normal").localPosition = new Vector3 (0.0f, 2.5f, 6.0f);
		}
		Transform f = button.transform.Find("Frame");
		if (f != null) {
			f.gameObject.SetActive(enable);
		}
	}

	public void ShowHeaderAndFooter()
	{
		// Header and Footer are assigned in ButtonInit, so these need it to have finished.
		Header.SetActive (true);
		Footer.SetActive (true);
	}

	public void HideHeaderAndFooter() 
	{
		Header.SetActive (false);
		Footer.SetActive (false);
	}


    private IEnumerator ButtonInit()
	{
		buttonList_ = new List<SGButton> ();
		buttonList_.AddRange (gameObject.GetComponentsInChildren<SGButton> ());
		// Waiting one frame lets the child buttons initialise before their colliders change.
		yield return 0;

		SGButton coinButton = buttonList_.Find ((SGButton btn) => btn.name == "BtnCoin");
		// The coin button's collider becomes 200 by 44 and is centred 80 units to the left.
		coinButton.GetComponent<BoxCollider> ().size = new Vector3 (200.0f, 44.0f, 0.0f);
		coinButton.GetComponent<BoxCollider> ().center = new Vector3 (-80.0f, 0.0f, 0.0f);

		ButtonActive = false;

		Header = SGUtils.FindRecursive (gameObject,"Header");
		// Footer is the child named Button.
		Footer = SGUtils.FindRecursive(gameObject,"Button");


		yield return null;
	}
}
