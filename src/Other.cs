/*
 * Builds and runs the "other" menu scene: each time the scene is shown, initialize fills a
 * container with one OtherButton per menu entry, and each button is bound to one of the private
 * OnClick handlers below by its name string. Most handlers push another scene through Loader or
 * open a browser page. When a pushed scene is popped, the present box badge is redrawn from the
 * current status. The ranking entry spans two steps: the click starts a sign-in, and Update
 * finishes the job on a later frame once sign-in has completed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Other : SceneController
{
	private const string BTN_OSIRASE = "sonota_btn_osirase";
	private const string BTN_MISSION = "sonota_btn_mission";
	private const string BTN_PRESENT = "sonota_btn_present";
	private const string BTN_DEKIGOTO = "sonota_btn_dekigoto";
	private const string BTN_RACOIN = "sonota_btn_racoin";
	private const string BTN_SET = "sonota_btn_set";
	private const string BTN_HELP = "sonota_btn_help";
	private const string BTN_CCODE = "sonota_btn_ccode";
	private const string BTN_DATA = "sonota_btn_data";
	private const string BTN_TOIAWASE = "sonota_btn_toiawase";
	private const string BTN_TITLE = "sonota_btn_title";
	private const string BTN_RNK = "sonota_btn_rnk";
	/// <summary>
	/// Set only when the ranking button is pressed while signed out. Update reads it each frame,
	/// shows the leaderboard once sign-in succeeds, then clears it so the board opens just once.
	/// </summary>
	private bool showLeaderBorad;

	public GameObject rankingObj;
	private GameObject attachButtons;
	private List<OtherButton> buttons;
	private OtherButton presentButton;

	void Start ()
	{
	}
	
	void Update()
	{
		if (showLeaderBorad && PlayServicesBinder.IsSignedIn()) {
			PlayServicesBinder.ShowLeaderBoard(string.Empty);
			showLeaderBorad = false;
		}
	}

	protected override string GetSoundName ()
	{
		return "bgm06_system";
	}

	public override void OnShowScene (RamenPacket packet)
	{
		// The buttons are built here rather than in Start, so they are rebuilt on every show.
		initialize();
	}

	public override void OnPushScene (RamenPacket packet)
	{
		// The root stays inactive for as long as another scene sits on top of this one.
		GetRootGameObject().SetActive(false);
	}

	public override void OnHideScene (RamenPacket packet)
	{
		ClearStatus();
	}

	public override void OnPopScene (RamenPacket packet)
	{
		if (presentButton != null) {
			// The count is read again because the pushed scene may have changed it.
			presentButton.RedrawBadge(StatusAccessor.Status.MyStatus.PresentBoxCount);
		}
	}

	//---------------------------------
	// 消す
	//---------------------------------
	public override void ClearStatus ()
	{

	}

	//---------------------------------
	// 初期化
	//---------------------------------
	private void initialize ()
	{
		// A new list is needed here because addButton uses buttons.Count as each button's index.
		// The order of the addButton calls below therefore sets the order of the buttons.
		buttons = new List<OtherButton>();
		// This must run before the first addButton call, because every button is parented to this
		// object.
		attachButtons = SGUtils.FindRecursive(base.gameObject, "Attach_Buttons");

		// おしらせ
		addButton(BTN_OSIRASE, "OnClickOsiraseButton");

		// ミッション
		addButton(BTN_MISSION, "OnClickMissionButton", 0);

		// プレゼントボックス
		presentButton = addButton(BTN_PRESENT, "OnClickPresentButton", StatusAccessor.Status.MyStatus.PresentBoxCount);

		// できごと
		addButton(BTN_DEKIGOTO, "OnClickDekigotoButton");

		// ラーコインしょっぷ
		addButton(BTN_RACOIN, "OnClickCoinShopButton");

		// せってい
		addButton(BTN_SET, "OnClickConfigButton");

		// てつだい
		addButton(BTN_HELP, "OnClickHelpButton");

		// キャンペーンコード　管理画面に表示可否 (初期かでは非表示)
		if (StatusAccessor.Status.ServerStatus.GetBool("fs_invite_code", false) == true) {
			// If the server flag is missing it counts as false. The button is then left out, and
			// each later button gets an index one lower.
			addButton(BTN_CCODE, "OnClickCampaignButton");
		}

		// 引き継ぎ
		addButton(BTN_DATA, "OnClickTransferButton");

		// おといあわせ
		addButton(BTN_TOIAWASE, "OnClickInquiryButton");

		// タイトル戻る
		addButton(BTN_TITLE, "OnClickTitleButton");

		// The ranking button is added only when both the Android check and the server flag are
		// true, and it is always added last.
		if (APIBase.EXEC_ON_ANDROID && StatusAccessor.Status.ServerStatus.GetBool("fs_gpg_ranking_button", false) == true) {
			addButton(BTN_RNK, "OnClickRankingButton");
		}

		Transition.Hide(0);
	}

	// ボタンを追加
	private OtherButton addButton (string iButtonType, string iFunctionName, int iBadgeCount = 0)
	{
		GameObject obj;
		OtherButton button;

		obj = Instantiate(Resources.Load("OtherButton")) as GameObject;
		button = obj.GetComponent<OtherButton>();
		// The index is taken before Add, so the first button gets 0, the second 1, and so on. The
		// handlers in this file have no direct callers here and are referenced only by these name
		// strings.
		button.Initialize(attachButtons.transform, buttons.Count, iButtonType, iFunctionName, base.gameObject, iBadgeCount);
		buttons.Add(button);

		return button;
	}

	//---------------------------------
	// 戻る
	//---------------------------------
	private void OnClickCloseButton ()
	{
		base.RemoveSelf(null);
	}

	//---------------------------------
	// おしらせ
	//---------------------------------
	private void OnClickOsiraseButton ()
	{
		DialogLoginInformation.Show("", "");
	}

	//---------------------------------
	// MISSION
	//---------------------------------
	private void OnClickMissionButton ()
	{
		Loader.Instance.PushScene("Mission", new RamenPacket("", null));
	}

	//---------------------------------
	// PRESENT
	//---------------------------------
	private void OnClickPresentButton ()
	{
		Loader.Instance.PushScene("RamenPresentBox", new RamenPacket("", null));
	}

	//---------------------------------
	// 設定
	//---------------------------------
	private void OnClickConfigButton ()
	{
		Loader.Instance.PushScene("Config", new RamenPacket("", null));
	}

	//---------------------------------
	// てつだい
	//---------------------------------
	private void OnClickHelpButton ()
	{
		OpenBrowser.Open("http://sp.game.example/help/index.html");
	}

	//---------------------------------
	// 引き継ぎ
	//---------------------------------
	private void OnClickTransferButton ()
	{
		Loader.Instance.PushScene("Transfer", new RamenPacket("", null));
	}

	//---------------------------------
	// おといあわせ
	//---------------------------------
	private void OnClickInquiryButton ()
	{
		OpenBrowser.Open("http://sp.game.example/inquiry/index.html");
	}

	//---------------------------------
	// ラーコインしょっぷ
	//---------------------------------
	private void OnClickCoinShopButton ()
	{
		Loader.Instance.PushScene("BuyRacoin", new RamenPacket("", null));
	}

	//---------------------------------
	// キャンペーンコード
	//---------------------------------
	private void OnClickCampaignButton ()
	{
		Loader.Instance.PushScene("Campain", new RamenPacket("", null));
	}

	//---------------------------------
	// ランキング
	//---------------------------------
	private void OnClickRankingButton ()
	{
		// A user who is already signed in sees the board at once. Otherwise the flag is set and
		// sign-in starts, and Update shows the board once IsSignedIn returns true.
		if (PlayServicesBinder.IsSignedIn()) {
			PlayServicesBinder.ShowLeaderBoard(string.Empty);
		} else {
			showLeaderBorad = true;
			PlayServicesBinder.SignIn();
		}
	}

	//---------------------------------
	// できごと
	//---------------------------------
	private void OnClickDekigotoButton ()
	{
		Loader.Instance.PushScene("EventLog", new RamenPacket("", null));
	}

	//---------------------------------
	// タイトルに戻る
	//---------------------------------
	private void OnClickTitleButton ()
	{
		Loader.Instance.Clear(true);
	}
}
