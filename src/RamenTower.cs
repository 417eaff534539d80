/*
 * Runs the tower event screen. When the screen is shown or returned to, it requests tower status
 * and, if the player is matched, the gacha list. From those responses it lays out one of three
 * panels and a scrollable stack of gacha rows. Picking a row sends a draw or payment request,
 * after a confirmation dialog for some point types. APIEventHandler then adjusts local balances,
 * mission progress and the present count, stores the results in properties, and re-requests the
 * gacha list with isRayoutUpdate set. Initialize then refreshes the rows and opens the animation
 * dialog, and GlobalDialogButtonClicked steps through the stored results one dialog at a time.
 */
using TapjoyUnity;
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Passes itself as the handler to every API request and as messageReceiver to the dialogs it
/// opens, so responses and dialog button presses both come back to this instance.
/// </summary>
public class RamenTower : SceneController, IGlobalDialogMessageReceive, APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// Assigned in Start, so Instance returns null until Start has run.
	/// </summary>
	private static RamenTower instance_;

	// ==========================================================
	// プライベートメンバー
	// ==========================================================

	private GameObject noMatchingObj;
	/// <summary>
	/// Found by child name in Start, as is noMatchingObj. Each branch of Initialize leaves exactly
	/// one of noMatchingObj, matchingObj and atkObj active.
	/// </summary>
	private GameObject matchingObj;
	private GameObject atkObj;

	private GameObject titleObj;
	private GameObject matchingTitleObj;
	private GameObject matchingTeamNameObj;
	/// <summary>
	/// Parent of the gacha rows. Its local y is set to fixed offsets that depend on the panel
	/// shown, and GetHeightYPos adds that y to heightY.
	/// </summary>
	private GameObject gachaObj;
	
	// -------------------------------------------[ cv向け情報 ]

	
	public GameObject gachaPrefab;
	/// <summary>
	/// Scroll panel whose position and clip range are restored to initScrollSize whenever the
	/// layout is reset.
	/// </summary>
	public GameObject panelScroll;
	/// <summary>
	/// Row instances built by Initialize. An empty list is the signal to build rows again;
	/// GachaReset empties it.
	/// </summary>
	private List<GameObject> gachaList;
	/// <summary>
	/// Running sum of the heights returned by disp2. For example, if two rows return -200 and -150,
	/// they are placed at y 0 and -200, and heightY ends at -350.
	/// </summary>
	private float heightY;

	// modal ---------
	public	RamenGachaGachaItem		_selectedItem{ get; set; }
	/// <summary>
	/// Way used to send the draw request. isGachaWayDrawable also checks it to decide whether to
	/// offer another draw.
	/// </summary>
	public	ItemGacha2.ItemGacha2Way _selectedGacha2way{ get; set; }
	/// <summary>
	/// Set from BonusGachaId when a row is picked, then overwritten with the payment's OrderId. Any
	/// value other than "0" or empty sends APIBonusGetBonus.
	/// </summary>
	public	string drawOmakeGachaID{ get; set; }
	/// <summary>
	/// Copied from the selected way in itemSelected2. APIEventHandler uses it to choose which
	/// balance to reduce, and SKIP_ANIMATION checks it for type 13.
	/// </summary>
	public	int		lastSelectedPointType{ get; set; }
	public	ItemGacha2.ItemGacha2Way lastselectedgachaway{ get; set; }
	/// <summary>
	/// The most recently shown dialog; each method that opens a dialog overwrites it.
	/// </summary>
	public	GameObject dialogObject{ get; set; }
	/// <summary>
	/// Bonus results in draw-response form. They come straight from the draw response, or are
	/// converted from the bonus response. Set to null when a payment has no bonus.
	/// </summary>
	public	APIGacha2DrawGacha.BonusItem[] getGacha2BonusItems{ get; set; }
	/// <summary>
	/// Drawn items shown one per dialog. They come from the draw response, or are converted from
	/// payment results.
	/// </summary>
	public	APIGacha2DrawGacha.GachaItem[] getGacha2GachaItems{ get; set; }
	/// <summary>
	/// Index into getGacha2GachaItems of the item dialog being shown.
	/// </summary>
	public	int drawGachaIndex{ get; set; }
	/// <summary>
	/// Index into the bonus arrays of the bonus dialog being shown.
	/// </summary>
	public	int drawOmakeGachaIndex{ get; set; }
	/// <summary>
	/// Set before the gacha list is re-requested after a draw. While it is set, Initialize keeps
	/// the scroll position, refreshes the existing rows, opens the animation dialog and then clears
	/// it.
	/// </summary>
	public	bool	isRayoutUpdate{ get; set; }
	/// <summary>
	/// Raw bonus list, set only from an APIBonusGetBonus response. When it is non-empty,
	/// displayNextOmakeItem also fills the dialog's bonus fields.
	/// </summary>
	public	APIBonusGetBonus.BonusItem[] getBonusBonusItems{ get; set; }
	/// <summary>
	/// Gacha id remembered by viewBonusList and passed to the bonus content dialog.
	/// </summary>
	public	string bonusCheckingGachaID{ get; set; }
	
	/// <summary>
	/// Set by OnPopScene when the packet reports an encounter. Initialize shows the appearance
	/// message once and then clears it.
	/// </summary>
	private bool showAtkDialog;
	private bool isShowDialog;

	// ==========================================================
	// プライベートメソッド
	// ==========================================================

	/// <summary>
	/// 座標位置を取得
	/// </summary>
	/// <returns></returns>
	public float GetHeightYPos()
	{
		// Adds gachaObj's own local y to the height of the row stack, giving the end of the stack
		// relative to gachaObj's parent.
		return heightY + gachaObj.transform.localPosition.y;
	}

	/// <summary>
	/// Returns 1 for the player's own RID. Other RIDs are ranked against the remaining members by
	/// WorkingPt: the top one gets 1, the others 2, and an RID not in the list gets 0. For example,
	/// other members with 80 and 50 points return 1 and 2.
	/// </summary>
	public static int GetMemberNum(string rId)
	{
		List<APITowerGetStatus.Member> memberList = new List<APITowerGetStatus.Member>();
		// Checked first, so the player's own entry never takes part in the ranking.
		if (rId == StatusAccessor.Status.MyStatus.RID)
		{
			return 1;	// チーム長
		}

		for (int i = 0; i < APITowerGetStatus.Members.Length; i++)
		{
			if (APITowerGetStatus.Members[i].RId != StatusAccessor.Status.MyStatus.RID)
			{
				memberList.Add(APITowerGetStatus.Members[i]);
			}
		}
		// Subtracting a from b sorts higher WorkingPt first. List.Sort is not stable, so members
		// with equal points can end up in either order, and either one can get 1.
		memberList.Sort((aItem, bItem) => {
			return (int)(bItem.WorkingPt - aItem.WorkingPt);
		});

		for (int i = 0; i < memberList.Count; i++)
		{
			if (memberList[i].RId == rId)
			{
				if (i == 0)
				{
					return 1;	// チーム長
				}
				else
				{
					return 2;	// 戦士
				}
			}
		}
		return 0;	// メンバーなし
	}

	// ==========================================================
	// スクリプトメソッド
	// ==========================================================

	public static RamenTower Instance
	{
		get { return instance_; }
	}

	/// <summary>
	/// スタート
	/// </summary>
	/// <returns></returns>
	void Start()
	{
		// Must run before other code reads Instance.
		instance_ = this;
		
		gachaList = new List<GameObject>();

		// Lookups depend on these exact child names under this object.
		noMatchingObj = SGUtils.FindRecursive(this.gameObject, "NoMatching");
		matchingObj = SGUtils.FindRecursive(this.gameObject, "Matching");
		atkObj = SGUtils.FindRecursive(this.gameObject, "Akt");
		
		titleObj = SGUtils.FindRecursive(this.gameObject, "TitleObj");
		matchingTitleObj = SGUtils.FindRecursive(this.gameObject, "MatchingTitle");
		matchingTeamNameObj = SGUtils.FindRecursive(this.gameObject, "Label_TeamName");
		gachaObj = SGUtils.FindRecursive(this.gameObject, "Gacha");
		// buildItemObj is declared in the BuildItem region below.
		buildItemObj = SGUtils.FindRecursive(this.gameObject, "BuildItemObj");
		
		// Saves the panel's starting clip range so the layout resets can put it back.
		initScrollSize = panelScroll.GetComponent<UIPanel>().clipRange;
	}

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		// Resets the event flags and Main's isEntryTower flag, then requests status. Layout
		// happens only once the response reaches APIEventHandler.
		this.isShowDialog = true;
		
		APITowerGetEvent.IsSoldOut = false;
		APITowerGetEvent.IsEncount = false;
		Loader.Instance.Main.GetComponent<Main>().isEntryTower = false;
		APITowerGetStatus.Exec(this);
	}
	
	/// <summary>
	/// When loading succeeds, the loaded object becomes a button that sends "OnClickHowToButton" to
	/// this object, and it can be dragged with the scroll panel. When loading fails, nothing is
	/// added.
	/// </summary>
	private void OnLoadBanner(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess)
		{
			SGButton button = ((GameObject)iObj).AddComponent<SGButton>();
			button.target = this.gameObject;
			button.functionName = "OnClickHowToButton";

			((GameObject)iObj).AddComponent<UIDragPanelContents>();
		}
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		
	}

	public override void OnPopScene(RamenPacket packet)
	{
		// Remembered until Initialize shows the encounter message.
		if (packet.GetBoolValue("key_tower_atk_encount", false))
		{
			this.showAtkDialog = true;
		}

		// Full reload: rows are destroyed and panels hidden, then status is requested again.
		// Because gachaList is now empty, the next Initialize rebuilds the rows.
		if (BossManager.Instance.IsAttacked
		    || packet.GetStringValue("key_push_scene_name", string.Empty) == "RamenTower")
		{
			GachaReset();
			this.noMatchingObj.SetActive(false);
			this.matchingObj.SetActive(false);
			this.atkObj.SetActive(false);

			this.isShowDialog = true;
		
			APITowerGetEvent.IsSoldOut = false;
			APITowerGetEvent.IsEncount = false;
			APITowerGetStatus.Exec(this);
		}
		else if(!buildItemObj.activeSelf)
		{
			this.noMatchingObj.SetActive(false);
			this.matchingObj.SetActive(false);
			this.atkObj.SetActive(false);

			this.isShowDialog = false;
			this.Initialize();
		}
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
		// Hides this scene's object while another scene is pushed on top.
		this.gameObject.SetActive(false);
	}

	public void Initialize()
	{
		// During a refresh after a draw, the scroll position is left where the player had it.
		if (!isRayoutUpdate) {
			panelScroll.transform.localPosition = Vector3.zero;
			panelScroll.GetComponent<UIPanel>().clipRange = initScrollSize;
		}
		
		// Rows are built only when none exist. Each row is parented under gachaObj at unit scale
		// and stacked at the running heightY.
		if (gachaList.Count <= 0) {
			heightY = 0;
			for (int i=0; i<APIGacha2GetGachaList.GachaItems.Length; ++i)
			{
				GameObject obj = Instantiate(gachaPrefab) as GameObject;
				obj.transform.parent = gachaObj.transform;
				obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				obj.transform.localPosition = new Vector3(0.0f, heightY, 0.0f);
				RamenGachaGachaItem newRamenGachaItem = obj.GetComponent<RamenGachaGachaItem>();
				if (newRamenGachaItem != null)
				{
					// Each row wraps the list entry at the same index in a new ItemGacha2.
					ItemGacha2 ig2 = new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]);
					newRamenGachaItem.itemgacha2ref = ig2;
				}
				
				heightY += newRamenGachaItem.disp2(true, true, true);
				gachaList.Add(obj);
			}
		} else if(isRayoutUpdate){
			for (int i=0; i<gachaList.Count; ++i) {
				RamenGachaGachaItem newRamenGachaItem = gachaList[i].GetComponent<RamenGachaGachaItem>();
				if (newRamenGachaItem != null)
				{
					ItemGacha2 ig2 = new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]);
					newRamenGachaItem.itemgacha2ref = ig2;
				}
				newRamenGachaItem.disp2(true, true, true);
			}
			// Opening the animation here means the result dialogs appear only after the rows show
			// the post-draw state.
			dispAnimationDialog();
			// Cleared so that a later Initialize, for example from OnPopScene, does not open the
			// animation again.
			isRayoutUpdate = false;
		}
		if (APITowerGetStatus.IsMatching)
		{
			// マッチング済み
			titleObj.SetActive(false);
			matchingTitleObj.SetActive(true);
			buildItemObj.SetActive(false);
			
			matchingTeamNameObj.GetComponent<UILabel>().text = "チームNo." + APITowerGetStatus.TeamId;
			
			this.noMatchingObj.SetActive(false);
			
			if (APITowerGetStatus.IsEncounter)
			{
				// ディフォルト
				atkObj.SetActive(true);
				atkObj.GetComponent<RamenTowerAkt>().Initialize();
				
				matchingObj.SetActive(false);
				
				// Encounter layout puts the rows at a fixed y of -230.
				gachaObj.transform.localPosition = new Vector3(gachaObj.transform.localPosition.x, -230, gachaObj.transform.localPosition.z);
			}
			else
			{
				// Analytics event recorded on each matched, non-encounter layout.
				TapjoyUnity.Tapjoy.TrackEvent("Tower Guild Top", 0);
				atkObj.SetActive(false);
			
				matchingObj.SetActive(true);
				matchingObj.GetComponent<RamenTowerMatching>().Initialize();
			
				// While the build item view is open, the row position is left as it is.
				if (!buildItemObj.activeSelf) {
					gachaObj.transform.localPosition = new Vector3(gachaObj.transform.localPosition.x, -630, gachaObj.transform.localPosition.z);
				}
			}
		}
		else
		{
			TapjoyUnity.Tapjoy.TrackEvent("Tower Guild Not Matching", 0);
			noMatchingObj.SetActive(true);
			matchingObj.SetActive(false);
			atkObj.SetActive(false);
			
			titleObj.SetActive(true);
			matchingTitleObj.SetActive(false);
			
			noMatchingObj.GetComponent<RamenNoMatching>().Initialize();
			// When not matched, the rows are hidden, though their position is still set.
			gachaObj.SetActive(false);
			gachaObj.transform.localPosition = new Vector3(gachaObj.transform.localPosition.x, -290, gachaObj.transform.localPosition.z);
		}
		Transition.Hide();
		
		if (APITowerGetStatus.IsMatching)
		{
			if (!APITowerGetStatus.IsEncounter)
			{
				// The matching message appears once per TowerEventId, remembered in PlayerPrefs
				// under "ramenTowerId"; a new event id shows it again.
				if (PlayerPrefs.GetString("ramenTowerId", string.Empty) != APITowerGetStatus.TowerEventId)
				{
					PlayerPrefs.SetString("ramenTowerId", APITowerGetStatus.TowerEventId);
					MessageDialog.ShowMessage("マッチングが完了しました。", MatchingSuccessCallback, false);
				}							
			}
			else if (showAtkDialog)
			{
				// Shown only when OnPopScene flagged an encounter, and cleared so it appears once.
				MessageDialog.ShowMessage(("クレーマー" + APITowerGetStatus.BossName + "が出現しました。"), ShowAtkCallback, false);
				showAtkDialog = false;
			}
		}
	}

	/// <summary>
	/// After the encounter message closes, tutorial "2" plays the first time only. The flag is
	/// saved right after the request is sent, not when the text arrives.
	/// </summary>
	private void ShowAtkCallback(Component aSender, Hashtable aData)
	{
		if (!StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.TowerTutorial2, false))
		{
			Disabler.Show(true, true);
			Loader.Instance.GetTowerTutorial("2", new Loader.OnGotTowerTutorial(this.OnGotTowerTutorial));
			
			StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.TowerTutorial2, true);
			StatusAccessor.Status.MyStatus.ClientData.Save();
		}
	}

	/// <summary>
	/// Same as ShowAtkCallback, but for the matching message and tutorial "1".
	/// </summary>
	private void MatchingSuccessCallback(Component aSender, Hashtable aData)
	{
		if (!StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.TowerTutorial1, false))
		{
			Disabler.Show(true, true);
			Loader.Instance.GetTowerTutorial("1", new Loader.OnGotTowerTutorial(this.OnGotTowerTutorial));

			StatusAccessor.Status.MyStatus.ClientData.SetBool(ClientData.ClientDataTypes.TowerTutorial1, true);
			StatusAccessor.Status.MyStatus.ClientData.Save();
		}
	}

	private void OnGotTowerTutorial(string iText)
	{
		// Hides the Disabler that the tutorial callbacks showed while loading.
		Disabler.Hide();
		// "\n"[0] is the newline character, so each line of the text becomes one scenario entry.
		string[] lLines = iText.Split("\n"[0]);
		Scenario.PlayWithArray(lLines, null);
	}


	/// <summary>
	/// Destroys every row and empties the list so the next Initialize rebuilds them. Unity's
	/// Destroy takes effect at the end of the frame.
	/// </summary>
	public void GachaReset(){
		if (gachaList.Count > 0) {
			for (int i=0; i<gachaList.Count; ++i) {
				Destroy(gachaList[i]);
			}
			gachaList.Clear();
		}
	}

	#region ##### APIBase.IAPIBaseEventHandler 実装 #####

	/// <summary>
	/// Status leads to a gacha list request when matched, or straight to Initialize when not. A
	/// gacha list response always leads to Initialize. Every other response goes through the shared
	/// block below.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APITowerGetStatus)
		{
			if (APITowerGetStatus.IsMatching)
			{
				APIGacha2GetGachaList.Exec(this,8,"0");
			}
			else
			{
				Initialize();
			}
		}
		else if(iSender is APIGacha2GetGachaList){
			Initialize();
		}
		else
		{
			// For result codes that SpAPILists.isBlack accepts, it returns before the Disabler is
			// hidden and the buttons are re-enabled.
			if (SpAPILists.isBlack(iSender.ResultCode))
			{
				return ;
			}

			{
				// The UI is released before success is checked, so a failed request still leaves
				// the screen usable.
				Disabler.Hide();
				Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;
				if (iSender is APIGacha2DrawGacha){
					// On failure, balances and results are left unchanged.
					if (iSender.ResultCode != 0 || !iSuccess){
						return;
					}
					SendToMissionWhatPlayedGacha(_selectedItem.itemgacha2ref);
					
					// Type 0 is paid from Gold, which is reduced locally by the price.
					if (lastSelectedPointType == 0){
						StatusAccessor.Status.MyStatus.Gold -= lastselectedgachaway.Price;
					}
					// For type 6, only the ticket use is reported to Mission; no local count is
					// changed here.
					if (lastSelectedPointType == 6)
					{
						string itemid = lastselectedgachaway.ItemId;
						int prevcount = hasCountListGetCount(itemid);
						int usenum = lastselectedgachaway.Price;
						Mission.Instance.UsedGachaTicket(itemid);
					}
					// For type 9, UseItem receives the owned count minus the price; for example, 5
					// owned at a price of 3 passes 2.
					if (lastSelectedPointType == 9){
						string itemid = lastselectedgachaway.ItemId;
						int prevcount = hasCountListGetCount(itemid);
						int usenum = lastselectedgachaway.Price;
						string subcatid = StatusAccessor.Status.Master.GetItem<ItemTopping>(
																"4", lastselectedgachaway.ItemId).ItemSubCategory;
						StatusAccessor.Status.MyStatus.UseItem(
							"4",
							subcatid,
							itemid,
							(prevcount - usenum),
							false
						);
					}
					Gold.ShowWithZOrder(-1200, true);
					// Each drawn item and each bonus is reported to challengeGotItem for mission
					// progress.
					for (int i=0; i<APIGacha2DrawGacha.GachaItems.Length; ++i) {
						APIGacha2DrawGacha.GachaItem gi = APIGacha2DrawGacha.GachaItems[i];
						challengeGotItem(gi.TypeId, Mission.Instance.GetSubCategory(gi.TypeId), gi.ItemId, gi.Num, gi.IsFirst);
					}
					getGacha2GachaItems = APIGacha2DrawGacha.GachaItems;
					for (int i=0; i<APIGacha2DrawGacha.BonusItems.Length; ++i) {
						APIGacha2DrawGacha.BonusItem gi = APIGacha2DrawGacha.BonusItems[i];
						challengeGotItem(gi.BonusTypeId, Mission.Instance.GetSubCategory(gi.BonusTypeId), gi.BonusItemId, gi.BonusNum, gi.IsBonusFirst);
					}
					getGacha2BonusItems = APIGacha2DrawGacha.BonusItems;
					getBonusBonusItems = null;
					// The present count rises by the number of drawn and bonus entries; for
					// example, 10 items and 1 bonus add 11.
					StatusAccessor.Status.MyStatus.PresentBoxCount += APIGacha2DrawGacha.GachaItems.Length + APIGacha2DrawGacha.BonusItems.Length;
					MainUI.UpdateBadges();
					StatusAccessor.Status.MyStatus.SetPlayedGacha(_selectedItem.itemgacha2ref.GachaId);
					// Type 1 is excluded here because its purchases go through the
					// APIPlatformSaPayment branch. Other types re-request the list, which opens
					// the animation dialog.
					if (lastSelectedPointType != 1) {
						isRayoutUpdate = true;
						APIGacha2GetGachaList.Exec(this,8,"0");
					}
				}
				// Converts each bonus entry into the draw-response BonusItem form; IsBonusFirst
				// keeps its default. The raw list is kept in getBonusBonusItems.
				if (iSender is APIBonusGetBonus){
					getGacha2BonusItems = new APIGacha2DrawGacha.BonusItem[APIBonusGetBonus.BonusItems.Length];
					getBonusBonusItems = APIBonusGetBonus.BonusItems;
					for (int i=0; i<APIBonusGetBonus.BonusItems.Length; ++i) {
						APIBonusGetBonus.BonusItem gi = (APIBonusGetBonus.BonusItem)APIBonusGetBonus.BonusItems[i];
						APIGacha2DrawGacha.BonusItem newbi = new APIGacha2DrawGacha.BonusItem();
						newbi.BonusTypeId = gi.TypeId;
						newbi.BonusItemId = gi.ItemId;
						newbi.BonusNum = gi.Num;
						getGacha2BonusItems[i] = newbi;
					}
					StatusAccessor.Status.MyStatus.PresentBoxCount += getGacha2BonusItems.Length;
					MainUI.UpdateBadges();
					isRayoutUpdate = true;
					APIGacha2GetGachaList.Exec(this,8,"0");
				}
				if (iSender is APIPlatformSaPayment){
					Disabler.Hide();
					// A failed or rejected payment returns without changing Coin.
					if (iSender.ResultCode != 0 || !iSuccess){
						return;
					}
					SendToMissionWhatPlayedGacha(_selectedItem.itemgacha2ref);
					StatusAccessor.Status.MyStatus.Coin -= lastselectedgachaway.Price;
					Gold.ShowWithZOrder(-1200, false);
					StatusAccessor.Status.MyStatus.SetPlayedGacha(_selectedItem.itemgacha2ref.GachaId);
					// Each payment result is converted to a GachaItem, with OptFlg stored as
					// IsFirst, so the same dialogs can display it.
					getGacha2GachaItems = new APIGacha2DrawGacha.GachaItem[APIPlatformSaPayment.ResultDatas.Length];
					for (int i=0; i<APIPlatformSaPayment.ResultDatas.Length; ++i) {
						APIPlatformSaPayment.ResultData gi = (APIPlatformSaPayment.ResultData)APIPlatformSaPayment.ResultDatas[i];
						APIGacha2DrawGacha.GachaItem newgi = new APIGacha2DrawGacha.GachaItem();
						newgi.TypeId = gi.TypeId;
						newgi.ItemId = gi.ItemId;
						newgi.Num = gi.Num;
						newgi.IsFirst = gi.OptFlg;
						getGacha2GachaItems[i] = newgi;
						challengeGotItem(newgi.TypeId, Mission.Instance.GetSubCategory(newgi.ItemId), newgi.ItemId, newgi.Num, newgi.IsFirst);
					}
					StatusAccessor.Status.MyStatus.PresentBoxCount += APIPlatformSaPayment.ResultDatas.Length;
					MainUI.UpdateBadges();
					drawOmakeGachaID = APIPlatformSaPayment.OrderId;
					// With a bonus order id, the bonus request goes first, and its response
					// re-requests the list. Either way, the animation opens only at the end of the
					// chain.
					if (drawOmakeGachaID != "0" && drawOmakeGachaID != string.Empty) {
						APIBonusGetBonus.Exec(this,drawOmakeGachaID);
					} else {
						getGacha2BonusItems = null;
						getBonusBonusItems = null;
						isRayoutUpdate = true;
						APIGacha2GetGachaList.Exec(this,8,"0");
					}
				}
				if (iSender is APIBonusGetBonusList) {
					// Response to viewBonusList's request.
					dispOmakeGachaContentDialog();
				}
			}
		}
	}

	#endregion

	/// <summary>
	/// Sets the gacha id and bonuses before LayoutDialog runs, and makes this the receiver so its
	/// buttons come back here.
	/// </summary>
	private void dispOmakeGachaContentDialog(){
		GameObject contentDialog = Instantiate(Resources.Load("GachaBonusGachaContentDialog")) as GameObject;
		contentDialog.GetComponent<GachaBonusGachaContentDialogRoot>().selectedGachaID = bonusCheckingGachaID;
		contentDialog.GetComponent<GachaBonusGachaContentDialogRoot>().bonuses = APIBonusGetBonusList.BonusItems;
		contentDialog.GetComponent<GachaBonusGachaContentDialogRoot>().LayoutDialog();
		dialogObject = DialogManager.Instance.Show(null, contentDialog);
		dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
	}


	private void SendToMissionWhatPlayedGacha(ItemGacha2 item){
		// Reports the gacha id and its DrawItemCount to Mission.
		Mission.Instance.PlayedGacha(item.GachaId, item.DrawItemCount);
	}
	
	/// <summary>
	/// The animation dialog's SKIP_ANIMATION button starts the result dialogs in
	/// GlobalDialogButtonClicked.
	/// </summary>
	private void dispAnimationDialog(){
		GameObject animationDialog = Instantiate(Resources.Load("GlobalDialogGachaAnimation")) as GameObject;
		dialogObject = DialogManager.Instance.Show(null, animationDialog);
		dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
	}	

	// ==========================================================
	// オンイベント
	// ==========================================================

	/// <summary>
	/// 閉じる
	/// </summary>
	public void OnClickCloseButton()
	{
		// With the build item view open, closing restores the matched layout: title shown, scroll
		// reset, and rows at the same -630 used by Initialize. Otherwise the scene removes itself.
		if (buildItemObj.activeSelf) {
			matchingTitleObj.SetActive(true);
			buildItemObj.SetActive(false);
			matchingObj.GetComponent<RamenTowerMatching>().CloseBuildItem();
			panelScroll.transform.localPosition = Vector3.zero;
			panelScroll.GetComponent<UIPanel>().clipRange = initScrollSize;
			gachaObj.transform.localPosition = new Vector3(gachaObj.transform.localPosition.x, -630, gachaObj.transform.localPosition.z);
		}
		else{
			RamenPacket packet = new RamenPacket(string.Empty);

			RemoveSelf(packet);
		}
	}

	/// <summary>
	/// 料理作成
	/// </summary>
	public void OnCreateRamen()
	{
		RamenPacket packet = new RamenPacket(string.Empty);
		// Passes the player's own RID to the pushed scene under "key_tower_member".
		packet.SetValue("key_tower_member", StatusAccessor.Status.MyStatus.RID);
		Loader.Instance.PushScene("TowerSellingRamen", packet);
	}

	/// <summary>
	/// 攻撃
	/// </summary>
	public void OnAtk()
	{
		// Flags the boss scene as opened from the tower; on return, OnPopScene checks
		// BossManager.IsAttacked.
		BossManager.Instance.IsTower = true;
		Loader.Instance.PushScene("BossDetail", new RamenPacket(string.Empty));
	}

	/// <summary>
	/// プレゼント
	/// </summary>
	public void OnPresent()
	{
		GameObject dialog = Instantiate(Resources.Load("DialogRamenTowerReward")) as GameObject;
		// Initialize is called on the dialog before DialogManager shows it.
		dialog.GetComponent<DialogRamenTowerReward>().Initialize();
		DialogManager.Instance.Show(null, dialog);
	}

	/// <summary>
	/// メンバー
	/// </summary>
	public void OnMember()
	{
		GameObject dialog = Instantiate(Resources.Load("DialogRamenTowerMember")) as GameObject;
		dialog.GetComponent<DialogRamenTowerMember>().Initialize();
		DialogManager.Instance.Show(null, dialog);
	}

	/// <summary>
	/// ランキング
	/// </summary>
	public void OnRanking()
	{
		Loader.Instance.PushScene("RankingRamenTower", new RamenPacket(string.Empty));
	}
	

	public void viewShousai(RamenGachaGachaItem item){
		RamenPacket packet = new RamenPacket(string.Empty);
		// Passes the gacha id and its icon URL to the content scene.
		string bannerurl = URLs.GetGachaIconUrl(item.itemgacha2ref.GachaId);
		packet.SetValue("gachaidtoviewcontent" , item.itemgacha2ref.GachaId);
		packet.SetValue("gachaiconurltoviewcontent", bannerurl);
		Loader.Instance.PushScene("RamenGachaContent", packet);
	}
	public void itemSelected(ItemGacha2.ItemGacha2Way selectedway, RamenGachaGachaItem selgachaitem){
		// Ignored while any dialog is shown, and for ways with PointType -1.
		if (DialogManager.Instance.IsShow) { return ; }
		if (selectedway.PointType == -1) {
			return ;
		}
		// Stored because the dialog callbacks and API responses that follow read these instead of
		// parameters.
		_selectedItem = selgachaitem;
		_selectedGacha2way = selectedway;
		drawOmakeGachaID = "0";
		drawOmakeGachaID = _selectedGacha2way.BonusGachaId;
		itemSelected2(selectedway);
	}
	/// <summary>
	/// The parameter is not read; every check uses _selectedGacha2way, so callers set that first.
	/// ONE_MORE_GACHA does this through refreshLastselectedgachaway. Types 0, 1 and 13 ask for
	/// confirmation, types 6 and 9 draw at once, and any other type does nothing.
	/// </summary>
	public void itemSelected2(ItemGacha2.ItemGacha2Way selectedway){
		lastSelectedPointType = _selectedGacha2way.PointType;
		lastselectedgachaway = _selectedGacha2way;
		if (_selectedGacha2way.PointType == 0) {
			// The price may equal the balance; for example, a price of 300 with 300 Gold proceeds.
			if (_selectedGacha2way.Price <= StatusAccessor.Status.MyStatus.Gold) {
				tryToBuyGold();
			}else{
				GameObject notEnoughDialog = Instantiate(Resources.Load("DialogGoldNotEnought")) as GameObject;
				dialogObject = DialogManager.Instance.Show(null, notEnoughDialog);
			}
		}else if (_selectedGacha2way.PointType == 1) {
			if (_selectedGacha2way.Price <= StatusAccessor.Status.MyStatus.Coin) {
				tryToBuyCoin();
			}else{
				GameObject notEnoughDialog = Instantiate(Resources.Load("DialogCoinNotEnought")) as GameObject;
				dialogObject = DialogManager.Instance.Show(null, notEnoughDialog);
			}
		}else if (_selectedGacha2way.PointType == 6) {
			if (_selectedGacha2way.Price <= _selectedGacha2way.OwnNum) {
				// Direct draws disable the main UI buttons but, unlike OnHiddenGold, do not show
				// the Disabler.
				Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
				Gold.SetPos();
				APIGacha2DrawGacha.Exec(this,_selectedGacha2way.GachaId,_selectedGacha2way.PointType);
			}else{
				MessageDialog.ShowMessage(("ガチャを回すのに必要な%ITEMNAME%が足りません。").Replace("%ITEMNAME%",
				                                                                        _selectedItem.itemgacha2ref.getItemNameByType(_selectedGacha2way.PointType)), null, false);
				// After the shortage message, the row's owned count is refreshed.
				_selectedItem.refreshHascount(true);
			}
		}else if (_selectedGacha2way.PointType == 9) {
			if (_selectedGacha2way.Price <= hasCountListGetCount(_selectedGacha2way.ItemId)) {
				Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
				Gold.SetPos();
				APIGacha2DrawGacha.Exec(this,_selectedGacha2way.GachaId,_selectedGacha2way.PointType);
			}else{
				MessageDialog.ShowMessage(("ガチャを回すのに必要な%ITEMNAME%が足りません。").Replace("%ITEMNAME%",
				                                                                        _selectedItem.itemgacha2ref.getItemNameByType(_selectedGacha2way.PointType)), null, false);
				_selectedItem.refreshHascount(true);
			}
		}else if (_selectedGacha2way.PointType == 13) {
			if (_selectedGacha2way.Price <= _selectedGacha2way.OwnNum) {
				tryToBuyWakai();
			}else{
				MessageDialog.ShowMessage(("ガチャを回すのに必要な%ITEMNAME%が足りません。").Replace("%ITEMNAME%",
				                                                                        _selectedItem.itemgacha2ref.getItemNameByType(_selectedGacha2way.PointType)), null, false);
				_selectedItem.refreshHascount(true);
			}
		}
	}

	/// <summary>
	/// The caption comes from the current list entry for the gacha, falling back to the row's own
	/// data. The three tryToBuy methods differ only in the callback and the two trailing flags
	/// passed to DialogPaymentConfirm.Show.
	/// </summary>
	private void tryToBuyGold(){
		string content = string.Empty;
		ItemGacha2 foundgacha = findItemGacha2WithGachaID(lastselectedgachaway.GachaId);
		if (foundgacha != null) {
			content = foundgacha.Caption;
		}else{
			content = _selectedItem.itemgacha2ref.Caption;
		}
		int price = lastselectedgachaway.Price;
		DialogPaymentConfirm.Show((content)+"を回しますか？",OnHiddenGold,price,false, false);
	}
	private void tryToBuyCoin(){
		string content = string.Empty;
		ItemGacha2 foundgacha = findItemGacha2WithGachaID(lastselectedgachaway.GachaId);
		if (foundgacha != null) {
			content = foundgacha.Caption;
		}else{
			content = _selectedItem.itemgacha2ref.Caption;
		}
		int price = lastselectedgachaway.Price;
		DialogPaymentConfirm.Show((content)+"を回しますか？",OnHidden,price,true, false);
	}

	private void tryToBuyWakai(){
		string content = string.Empty;
		ItemGacha2 foundgacha = findItemGacha2WithGachaID(lastselectedgachaway.GachaId);
		if (foundgacha != null) {
			content = foundgacha.Caption;
		}else{
			content = _selectedItem.itemgacha2ref.Caption;
		}
		int price = lastselectedgachaway.Price;
		DialogPaymentConfirm.Show((content)+"を回しますか？",OnHiddenGold, price, false, true);
	}		

	/// <summary>
	/// Owned count of the item in category "4".
	/// </summary>
	public int hasCountListGetCount(string initemid){
		int count = StatusAccessor.Status.MyStatus.ItemList.GetItemCount(
			"4", initemid, -1);
		return count;
	}

	/// <summary>
	/// Wraps list entries until one's GachaId matches; returns null if none does.
	/// </summary>
	private ItemGacha2 findItemGacha2WithGachaID(string id){
		ItemGacha2 theGachaToReturn = null;
		for (int i=0;i<APIGacha2GetGachaList.GachaItems.Length;++i) {
			ItemGacha2 tmp = new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]);
			if (tmp.GachaId == id) {
				theGachaToReturn = tmp;
				break;
			}
		}
		return theGachaToReturn;
	}	
		
	/// <summary>
	/// Only a result containing "OK" sends the draw. A null result or one without that key does
	/// nothing.
	/// </summary>
	private void OnHiddenGold(Component iSender, Hashtable aData){
		if (aData != null) {
			if (aData.ContainsKey("OK")){
				Disabler.Show(true, true);
				Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
				Gold.SetPos();
				APIGacha2DrawGacha.Exec(this,_selectedGacha2way.GachaId,_selectedGacha2way.PointType);
			}
		}
	}
	/// <summary>
	/// On "OK", shows the Disabler and starts the coin purchase.
	/// </summary>
	private void OnHidden(Component iSender, Hashtable aData){
		if (aData != null) {
			if (aData.ContainsKey("OK")){
				Disabler.Show(true, true);
				buyCoin();
			}			
		}
	}	
	
	private void buyCoin()
	{
		Gold.SetPos();
		ItemGacha2 gacha = _selectedItem.itemgacha2ref;
		int price = lastselectedgachaway.Price;
		string dpShopId = "0";
		// The SKU combines "type_gacha", shop "0", the player's ShopID and the gacha id. The
		// result arrives in the APIPlatformSaPayment branch.
		string skuId = PaymentUtils.CreateSKUId("type_gacha", dpShopId, StatusAccessor.Status.MyStatus.ShopID, gacha.GachaId, 0);
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
		APIPlatformSaPayment.Exec(this, skuId, gacha.ItemName, price, 1);
	}
	
	/// <summary>
	/// Only categories "4", "2" and "1" report to Mission. Category "3" only looks up the item, and
	/// other categories do nothing.
	/// </summary>
	private void challengeGotItem(string catid,string subid,string itemid,int itemcount,bool isfirst){
		if (catid == "4") {
			UserItemTopping itemtopping = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>(itemid);
			Mission.Instance.GotTopping(itemid,isfirst);
		}
		else if (catid == "2") {
			UserItemNoodle itemnoodle = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemNoodle>(itemid);
			Mission.Instance.GotNoodle(itemid,isfirst);
		}
		else if (catid == "3") {
			UserItemSoup itemsoup = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>(itemid);
		}
		else if (catid == "1") {
			Mission.Instance.GotSoupRecipe(itemid,isfirst);
		}
	}

	public void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type)
	{
		switch(type){
		case GlobalDialogButton.ButtonType.SKIP_ANIMATION:
			// Every case hides the dialog that sent the button first.
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
			// For type 13, a single item gets one NORMAL complete dialog, and more items get one
			// combined dialog. Neither path uses drawGachaIndex.
			if (lastSelectedPointType == 13)
			{
				// コンプリート
				if (APIGacha2DrawGacha.ItemNum == 1 ){
					for (int i = 0; i < APIGacha2DrawGacha.ItemNum; i++) {
						GameObject gachaCompleteDialog = Instantiate(Resources.Load("GachaCompleteDialog")) as GameObject;
						DialogManager.Instance.Show(null, gachaCompleteDialog);
						gachaCompleteDialog.GetComponent<GlobalDialogBase>().messageReceiver = this;
						gachaCompleteDialog.GetComponent<GlobalDialogGachaComplete>().getGacha2GachaItem = APIGacha2DrawGacha.GachaItems[i];
						gachaCompleteDialog.GetComponent<GlobalDialogGachaComplete>().baseMode = GlobalDialogGachaComplete.BASE_MODE.NORMAL;
					}
				}else{
					GameObject gachaCompleteDialog = Instantiate(Resources.Load("GachaCompleteNDialog")) as GameObject;
					gachaCompleteDialog.GetComponent<GlobalDialogGachaCompleteN>().initialize(APIGacha2DrawGacha.GachaItems);
					DialogManager.Instance.Show(null, gachaCompleteDialog);
				}
			}else{
				// Other types restart the one-item-per-dialog chain at the first item.
				drawGachaIndex = 0;
				displayNextgetItem();
			}
			break;
			
		case GlobalDialogButton.ButtonType.NEXT_GET_ITEM:
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
			// displayNextgetItem offers NEXT_GET_ITEM only when another item remains, so the index
			// stays in range.
			drawGachaIndex += 1;
			displayNextgetItem();
			break;
			
		case GlobalDialogButton.ButtonType.GET_FIRST_OMAKE:
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
			drawOmakeGachaIndex = 0;
			displayNextOmakeItem();					
			break;
			
		case GlobalDialogButton.ButtonType.NEXT_OMAKE_ITEM:
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
			drawOmakeGachaIndex += 1;
			displayNextOmakeItem();	
			break;
			
		case GlobalDialogButton.ButtonType.ONE_MORE_GACHA:
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
			// Takes the way's latest data from the refreshed list before repeating the selection,
			// so checks and confirmations run again.
			refreshLastselectedgachaway();
			itemSelected2(lastselectedgachaway);
			break;

		case GlobalDialogButton.ButtonType.CLOSE:
			// オト
			SoundManager.PlaySE("se6");
			DialogManager.Instance.Hide(senderObject.GetComponent<BaseDialog>());
			break;
		}
	}

	/// <summary>
	/// Rebuilds ItemGacha2 wrappers from the current list and looks for a way with the same GachaId
	/// and TypeId.
	/// </summary>
	private void refreshLastselectedgachaway(){
		string wId = lastselectedgachaway.GachaId;
		string typeId = lastselectedgachaway.TypeId;
		
		List<ItemGacha2> igs = new List<ItemGacha2>();
		for (int i=0; i<APIGacha2GetGachaList.GachaItems.Length; ++i) {
			ItemGacha2 ig2 = new ItemGacha2(APIGacha2GetGachaList.GachaItems[i]);
			igs.Add (ig2);
		}

		foreach (var ig in igs) {
			foreach (var wway in ig.WayItems) {
				// The first way whose GachaId and TypeId match is used. If none matches, the previous way
				// is kept.
				if (wway.GachaId == wId && wway.TypeId == typeId) {
					lastselectedgachaway = wway;
					_selectedGacha2way = wway;
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets the next command: NEXT_GET_ITEM while items remain; on the last item, GET_OMAKE if
	/// bonuses exist, otherwise ONE_MORE_GACHA or CLOSE_ONLY. For example, 3 items and 1 bonus give
	/// NEXT_GET_ITEM, NEXT_GET_ITEM, then GET_OMAKE. A null bonus array and an empty one are
	/// treated alike.
	/// </summary>
	private void displayNextgetItem(){
		GameObject gachaCompleteDialog = Instantiate(Resources.Load("GachaCompleteDialog")) as GameObject;
		dialogObject = DialogManager.Instance.Show(null, gachaCompleteDialog);
		dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
		dialogObject.GetComponent<GlobalDialogGachaComplete>().getGacha2GachaItem = getGacha2GachaItems[drawGachaIndex];
		dialogObject.GetComponent<GlobalDialogGachaComplete>().shouldUseGacha2 = true;
		if (getGacha2GachaItems.Length > drawGachaIndex+1) {
			dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.NEXT_GET_ITEM;
		}
		else {
			if (getGacha2BonusItems != null) {
				if (getGacha2BonusItems.Length > 0) {
					dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.GET_OMAKE;
				}
				else{					
					if (isGachaWayDrawable(_selectedGacha2way)) {
						dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
					}
					else{
						dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.CLOSE_ONLY;
					}					
				}
			}
			else{
				if (isGachaWayDrawable(_selectedGacha2way)) {
					dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
				}
				else{
					dialogObject.GetComponent<GlobalDialogGachaComplete>().nextCommand = GlobalDialogGachaComplete.NEXT_COMMAND.CLOSE_ONLY;
				}				
			}
		}
	}
	
	/// <summary>
	/// Reads getGacha2BonusItems.Length, so it relies on the array being non-null, which
	/// displayNextgetItem checks before offering GET_OMAKE. After a bonus response, both arrays
	/// have the same length, so the second block sets the same command again.
	/// </summary>
	private void displayNextOmakeItem(){
		GameObject gachaCompleteDialog = Instantiate(Resources.Load("GachaOmakeGacha2CompleteDialog")) as GameObject;
		dialogObject = DialogManager.Instance.Show(null, gachaCompleteDialog);
		dialogObject.GetComponent<GlobalDialogBase>().messageReceiver = this;
		if (getGacha2BonusItems.Length > 0) {
			dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().getGacha2BonusItem = getGacha2BonusItems[drawOmakeGachaIndex];
			dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().shouldUseGacha2 = true;
			if (getGacha2BonusItems.Length > drawOmakeGachaIndex+1) {
				dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.NEXT_GET_ITEM;
			}
			else{
				if (isGachaWayDrawable(_selectedGacha2way)) {
					dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
				}
				else{					
					dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.CLOSE_ONLY;					
				}				
			}
		}
		if (getBonusBonusItems != null && getBonusBonusItems.Length > 0) {
			dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().getBonusBonusItem = getBonusBonusItems[drawOmakeGachaIndex];
			dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().shouldUseBonus = true;
			if (getBonusBonusItems.Length > drawOmakeGachaIndex+1) {
				dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.NEXT_GET_ITEM;
			}
			else{
				if (isGachaWayDrawable(_selectedGacha2way)) {
					dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.ONE_MORE_GACHA;
				}
				else{					
					dialogObject.GetComponent<GlobalDialogOmakeGachaComplete>().nextCommand = GlobalDialogOmakeGachaComplete.NEXT_COMMAND.CLOSE_ONLY;					
				}								
			}
		}
	}

	/// <summary>
	/// The first list entry with the same GachaId decides: Status 0 means drawable. A gacha missing
	/// from the last fetched list is not drawable.
	/// </summary>
	public bool isGachaWayDrawable(ItemGacha2.ItemGacha2Way gway){
		for (int i=0;i<APIGacha2GetGachaList.GachaItems.Length;++i) {
			if (APIGacha2GetGachaList.GachaItems[i].GachaId == gway.GachaId)	{
				if (APIGacha2GetGachaList.GachaItems[i].Status == 0){
					return true;
				}else{
					return false;
				}
			}
		}
		return false;
	}

	public void viewBonusList(RamenGachaGachaItem item){
		// Remembered for the content dialog opened when the bonus list response arrives.
		bonusCheckingGachaID = item.itemgacha2ref.GachaId;
		APIBonusGetBonusList.Exec(this, item.itemgacha2ref.BonusGachaId);
	}
	
	#region BuildItem

	/// <summary>
	/// While this is active, OnPopScene skips re-laying out and the close button closes it instead
	/// of leaving the scene.
	/// </summary>
	private GameObject buildItemObj;

	/// <summary>
	/// Clip range captured in Start, used by every scroll reset.
	/// </summary>
	private Vector4 initScrollSize;

	/// <summary>
	/// Swaps the matching title for the build item view and resets the scroll; rows are moved
	/// separately through SetGachaPos.
	/// </summary>
	public void ShowBuildItem()
	{
		matchingTitleObj.SetActive(false);
		buildItemObj.SetActive(true);
		panelScroll.transform.localPosition = Vector3.zero;
		panelScroll.GetComponent<UIPanel>().clipRange = initScrollSize;
	}

	public void SetGachaPos(float posY)
	{
		// Changes only the y of the rows' parent, keeping x and z.
		gachaObj.transform.localPosition = new Vector3(gachaObj.transform.localPosition.x, posY, gachaObj.transform.localPosition.z);
	}

	#endregion
}
