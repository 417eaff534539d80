/*
 * Drives the boss list scene, one boss page at a time, with that boss's encounter instances listed
 * below it. Showing the scene asks BossManager for the next phase, and the answer opens the boss
 * at position 0. Opening a boss saves its RBID as the selected boss, loads its image and requests
 * its instance list, which then rebuilds the scrolling item views. On login, startInitSequence
 * fetches the boss list from the server before any boss is shown. Reward claims go through
 * BossManager and refresh the instance list through OnGotReward.
 */
using UnityEngine;

// Scene
public class BossList : SceneController, APIBase.IAPIBaseEventHandler
{
	public static BossList Instance;
	public GameObject viewItemBoss;

	/// <summary>
	/// Position in BossStatus.BossList of the boss on screen; the forward button lowers it toward 0
	/// and the back button raises it toward Count - 1.
	/// </summary>
	private int currentIndex;

	private UIButton btnBack;
	private UIButton btnFoward;

	// シーケンス用
	private int sequenceID;

	public UILabel labelManpukuPt;
	private UILabel labelBossInfo;

	/// <summary>
	/// Becomes true once any claimed reward came from the player's own instance. It is reset when
	/// the phase reloads and is reported to the caller when the scene closes.
	/// </summary>
	private bool isGotRewardWithOwn;

	public BossList()
	{
	}

	protected override string GetSoundName()
	{
		// シーン毎のサウンドの指定
		return "bgm01_base_rough";
	}

	// Use this for initialization
	void Start ()
	{
		NetLog.Log.d("BossList.Start");
		
		// save
		Instance = this;
	}

	// Update is called once per frame
	void Update ()
	{
	}

	public override void OnShowScene(RamenPacket packet)
	{
		NetLog.Log.d("BossList.OnShowScene", packet);

		// Every later request made from this scene is treated as a regular boss rather than a
		// tower boss.
		BossManager.Instance.IsTower = false;

		// find views
		btnBack         = SGUtils.FindRecursive(this.gameObject, "Btn_Back").GetComponent<UIButton>();
		btnFoward       = SGUtils.FindRecursive(this.gameObject, "Btn_Foward").GetComponent<UIButton>();
		labelBossInfo   = SGUtils.FindRecursive(this.gameObject, "Label_BossInfo").GetComponent<UILabel>();
		labelManpukuPt  = SGUtils.FindRecursive(this.gameObject, "Label_ManpukuPt").GetComponent<UILabel>();
		
		// Runs after the lookups above because showing a boss writes to labelBossInfo,
		// labelManpukuPt and both buttons.
		initialize();
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
		NetLog.Log.d("BossList.OnPushScene", packet);
		
		// set myself inactive
		this.GetRootGameObject().SetActive(false);
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		NetLog.Log.d("BossList.OnHideScene", packet);
	}
	
	public override void OnPopScene(RamenPacket packet)
	{
		NetLog.Log.d("BossList.OnPopScene", packet);

		// Returning from the boss detail scene with this key reloads the phase and the list, since
		// the detail scene may have changed them.
		if (packet.ContainsKey("isclosedbossdetail"))
		{
			// view refresh
			initialize();
		}

		// When a friend id comes back, this scene closes and passes the same packet on to the
		// scene underneath.
		if (packet.ContainsKey("friend_muid"))
		{
			// 戻る実行
			this.RemoveSelf(packet);
		}	
	}

	/// <summary>
	/// Also resets BossManager's initialized flag, so the manager's state ends with this scene.
	/// </summary>
	public override void ClearStatus()
	{
		Instance = null;

		if (BossManager.Instance != null)
		{
			BossManager.Instance.ClearStatus();
		}
	}

	// おもてなし
	public void Motenashi()
	{
		showBossDetail();
	}

	// 報酬ゲット
	public void GetReward(ItemBossIns iItemBossIns)
	{
		BossManager.Instance.GetReward(iItemBossIns, this.OnGotReward);
	}

	/// <summary>
	/// Uses OR, so a later reward from someone else's instance cannot clear a true value set by an
	/// earlier claim from the player's own instance.
	/// </summary>
	public void OnGotReward(bool iIsOwn)
	{
		showBossInsList();
		isGotRewardWithOwn = isGotRewardWithOwn || iIsOwn;
	}

	// マンプク感度更新
	public void ShowManpukuPoint()
	{
		// Reads the selected boss, meaning the one whose RBID showBossByPosIndex saved last, not
		// necessarily BossList[currentIndex].
		labelManpukuPt.text = StatusAccessor.Status.BossStatus.GetSelectedBoss().GachaPoint.ToString();
	}
	
	// ******************
	// Privates
	// ******************
	private void initialize()
	{
		// The phase request and the banner load start together. The boss itself is shown only in
		// OnGotNextBossPhase, once the phase is known.
		NetLog.Log.d("BossList.initialize()");

		// ボスのphaseを取得
		BossManager.Instance.GetNextBossPhase(this.OnGotNextBossPhase);

		// ボスガチャバナー
		BossGachaBanner.Instance.Initialize();
	}

	/// <summary>
	/// Runs each time the scene is shown or refreshed. That clears the reward flag and jumps back
	/// to the boss at position 0.
	/// </summary>
	public void OnGotNextBossPhase()
	{
		NetLog.Log.d("BossList.OnGotNextBossPhase()");

		isGotRewardWithOwn = false;
		showCurrentBoss();
	}
	
	private void onShown()
	{
	}
	
	// ■■■ UI EVENT HANDLERS ■■■
	// close btn
	private void OnClickCloseButton()
	{
		RamenPacket packetSend = new RamenPacket();
		// The close packet carries the key only when a reward from the player's own instance was
		// claimed during this visit.
		if (isGotRewardWithOwn == true)
		{
			packetSend.SetValue("returnfrombosswithkill", true);
		}
		this.RemoveSelf(packetSend);
	}

	private void OnClickBossHowToButton()
	{
		// check animation
		if (DialogManager.Instance.IsShow == false)
		{
			// create dialog
			GameObject contents = Instantiater.Create("DialogBossHowto");
			
			// create dialog
			DialogManager.Instance.Show(null,
			                            contents,
			                            null);
		}
	}

	private void OnClickCheckRewardButton()
	{
		// check animation
		if (DialogManager.Instance.IsShow == false)
		{
			// create dialog
			GameObject goDialogBossReward = Object.Instantiate(Resources.Load("DialogBossReward")) as GameObject;

			// set info
			goDialogBossReward.GetComponent<DialogBossReward>().initializeDialog(StatusAccessor.Status.BossStatus.SelectedBossRBID);

			DialogManager.Instance.Show(null, goDialogBossReward, null);
		}
	}

	private void OnClickRankingButton()
	{
		// check animation
		if (DialogManager.Instance.IsShow == false)
		{
			RamenPacket packet = new RamenPacket();
			// The ranking scene receives the selected boss's RBID, which is the boss on screen.
			packet.SetValue("boss_rbid", StatusAccessor.Status.BossStatus.SelectedBossRBID);
			Loader.Instance.PushScene("RankingSp", packet);
		}
	}

	// マンプクガチャボタン
	private void OnClickManpukuGachaButton()
	{
		// check animation
		if (DialogManager.Instance.IsShow == false)
		{
			// Unlike the ranking button, this button reads the boss by currentIndex.
			ItemBoss itemBoss  = StatusAccessor.Status.BossStatus.BossList[currentIndex];
			string bossRBID = itemBoss.BossRBID;
			
			BossManager.Instance.ShowManpukuGacha(bossRBID);
		}
	}

	private void OnClickBackButton()
	{
		showBackBoss();
	}
	
	private void OnClickFowardButton()
	{
		showFowardBoss();
	}
	
	// *************
	// API Handlers
	// *************
	private void startInitSequence()
	{
		NetLog.Log.d("BossList.startInitSequence");

		// Restarts the sequence from step 0. Each API response calls nextSequence, which runs the
		// next step.
		sequenceID = 0;
		nextSequence();
	}

	private void nextSequence()
	{
		NetLog.Log.d("BossList.nextSequence(", sequenceID, ")");
		
		bool bResult = true;
		
		switch (sequenceID)
		{
		// Step 0 shows the input blocker. APIEventHandler hides it again when the boss list
		// response arrives.
		case 0:
		{
			// ボス一覧取得
			Disabler.Show(true);
			APIBossBossList.Exec(this);
			break;
		}
		// No step 1 exists, so the second call lands here and ends the sequence.
		default:
		{
			// finalize
			bResult = false;
			break;
		}
		}
		
		// add count up
		sequenceID++;
		
		// Runs only after the last step, so the first boss is drawn only once the boss list has
		// been rebuilt.
		if (bResult == false)
		{
			// 現在のボスの表示
			showCurrentBoss();
		}
	}
	
	/// <summary>
	/// Hides the blocker for every response, failures included. A failed response does not advance
	/// the sequence, so no boss is shown.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d("BossList.APIEventHandler(", iSuccess, iSender, ")");
		
		// disable blocker
		Disabler.Hide();
		
		if (iSuccess == true)
		{
			//---------------------------------
			// ボス一覧
			//---------------------------------
			if (iSender is APIBossBossList)
			{
				// get boss count
				int bossNum = APIBossBossList.BossNum;
				NetLog.Log.d("BossCount >>>", bossNum);
				
				// get boss list
				StatusAccessor.Status.BossStatus.BossList.Clear();
				// Replaces the cached boss list with the BossNum items from the response, in
				// server order, so index 0 is the first item returned.
				for (int i = 0; i < bossNum; i++)
				{
					ItemBoss itemBoss = new ItemBoss(APIBossBossList.BossItems[i]);
					StatusAccessor.Status.BossStatus.AddBoss(itemBoss);
				}
				
				nextSequence();
				return;
			}
		}
	}
	
	// ******************
	// Selectors
	// ******************
	public ItemBoss getBossByBossPosIndex(int iIndex)
	{
		// Returns null, without throwing, for a negative index or one past the end. Examples:
		// index 3 with 3 bosses, or any index when the list is empty.
		if ((iIndex >= 0) && (StatusAccessor.Status.BossStatus.BossList.Count > iIndex))
		{
			return StatusAccessor.Status.BossStatus.BossList[iIndex];
		}

		return null;
	}
	
	public ItemBoss getCurrentBoss()
	{
		// Returns the last boss in the list, or null if the list is empty. For 4 bosses this is
		// index 3.
		return this.getBossByBossPosIndex(StatusAccessor.Status.BossStatus.BossList.Count-1);
	}

	private ItemBoss getShownBoss()
	{
		return StatusAccessor.Status.BossStatus.BossList[currentIndex];
	}
	
	// ■■■ UI EVENT HANDLERS ■■■
	public void OnLogin(NotificationCenter.Notification notification)
	{
		NetLog.Log.d(notification.name +
		             " " + notification.sender +
		             " " + notification.data);
		
		startInitSequence();
	}
	
	// ************
	// Showers
	// ************
	private void showCurrentBoss()
	{
		NetLog.Log.d("BossList.showCurrentBoss");
		
		// Always opens position 0, whichever boss was on screen before.
		showBossByPosIndex(0);
	}
	
	private void showBossDetail()
	{
		RamenPacket packet = new RamenPacket();
		packet.SetValue("is_from_bosslist", true);
		// Sets the flag before pushing, so the detail scene sees a regular boss even if a tower
		// flow set it earlier.
		BossManager.Instance.IsTower = false;
		Loader.Instance.PushScene("BossDetail", packet);
	}
	
	private void showBossByPosIndex(int iBossPosIndex)
	{
		// 変更
		currentIndex = iBossPosIndex;
		
		// boss info
		ItemBoss itemBoss  = StatusAccessor.Status.BossStatus.BossList[iBossPosIndex];
		
		// Only a real boss updates the selection, labels, image and instance request. The button
		// states below are set in every case.
		if (itemBoss != null)
		{
			// save
			StatusAccessor.Status.BossStatus.SelectedBossRBID = itemBoss.BossRBID;
			
			// set contents
			UILabel label = SGUtils.FindRecursive(this.gameObject, "Label_BossName").GetComponent<UILabel>();
			label.text = itemBoss.EventName;

			// マンプク
			ShowManpukuPoint();

			labelBossInfo.text = SGUtils.GetDateStrMonthDayByMilliSeconds(itemBoss.CloseDate) + " メンテナンス開始まで！";
			
			// boss image
			GameObject attachContents = SGUtils.FindRecursive(this.gameObject, "AttachBossInfo");
			// The image name combines the boss RBID and the current global phase, for example
			// "<rbid>_2.png" in phase 2.
			SGUtils.DestoroyChildrenAndLoadTexture(attachContents,
			                                       URLs.ResURL + "imagedata/boss/info/" + itemBoss.BossRBID + "_" + StatusAccessor.Status.BossStatus.Phase + ".png",
			                                       OnLoadTitle, true);
			
			// *********************
			// get boss enc info
			BossManager.Instance.GetBossInsList(itemBoss.BossRBID, onGotBossInsList);
		}
		
		// update v-btn
		btnFoward.isEnabled = (currentIndex > 0);
		// With 3 bosses, index 0 disables forward and enables back; index 2 does the reverse;
		// index 1 enables both.
		btnBack.isEnabled   = (currentIndex < (StatusAccessor.Status.BossStatus.BossList.Count - 1));
	}
	
	/// <summary>
	/// Refreshes the points first, because BossManager has just written new GachaPoint values to
	/// the selected boss, then draws the list and hides the transition.
	/// </summary>
	private void onGotBossInsList()
	{
		NetLog.Log.d("BossList.onGetBossInsList !!!");
		
		ShowManpukuPoint();
		
		showBossInsList();
		
		// transiton
		Transition.Hide(null, 0);
	}
	
	private void showBossAndInsList()
	{ 
		showBossInsList();
	}
	
	private void showFowardBoss()
	{
		// Forward means a lower index, so it stops at 0.
		if (currentIndex > 0)
		{
			showBossByPosIndex(currentIndex-1);
		}
	}
	
	private void showBackBoss()
	{
		// Back means a higher index, so it stops at the last boss.
		if (currentIndex < (StatusAccessor.Status.BossStatus.BossList.Count - 1))
		{
			showBossByPosIndex(currentIndex+1);
		}
	}
	
	private void showBossInsList()
	{
		NetLog.Log.d("BossList.showBossInsList >>>", StatusAccessor.Status.BossStatus.BossInsList.Count);
		int i;
		
		// コンテンツエリア
		int count = StatusAccessor.Status.BossStatus.BossInsList.Count;
		GameObject contents = SGUtils.FindRecursive(this.gameObject, "AttachViewItemBoss");
		// 既存ビューの破棄
		SGUtils.DestroyChildren(contents);
		
		// ボスがいないよ表示
		GameObject _goLabel_NoBossError = SGUtils.FindRecursive(this.gameObject, "Label_NoBossError");
		// The error label shows only when the selected boss has no instances.
		if (count == 0)
		{
			_goLabel_NoBossError.SetActive(true);
		}
		else
		{
			_goLabel_NoBossError.SetActive(false);
		}
		
		// create views
		for (i = 0; i < count; i++)
		{
			ItemBossIns itemEnc = StatusAccessor.Status.BossStatus.BossInsList[i];
			// Each view is created at the origin; ViewItemBoss.Initialize receives the row number
			// and the parent and places the view from them.
			GameObject goViewItemBoss =
				Object.Instantiate(this.viewItemBoss, new Vector3(0f, 0f, 0f), Quaternion.identity)
					as GameObject;
			
			// initialize 
			goViewItemBoss.GetComponent<ViewItemBoss>().Initialize(i, contents, itemEnc, getShownBoss());
		}
		
		// SCROLLVIEW CONTENT SIZE ***********
		// スクロールビューに対して完成したコンテンツの高さをセット
		GameObject goScrollViewObject = SGUtils.FindRecursive(this.gameObject, "ScrollObjects");
		BoxCollider cc = goScrollViewObject.GetComponent<BoxCollider>();
		// The collider height grows by twice the item offset for each row. With an offset of -100
		// and 3 rows: 1280 + 3 * 200 = 1880.
		cc.size = new Vector3(
			960,
			1280f + (count * (-ViewItemBoss.VIEW_ITEM_BOSS_OFFSETY * 2f)),
			0);
		
		// レイアウト回復
		onShown();
	}
	
	// ******************
	// Callbacks
	// ******************
	public void OnLoadTitle(bool iSuccess, Object iObj)
	{
		// Makes the boss image clickable so it opens the how-to dialog, and draggable with the
		// scroll panel.
		if (iSuccess == true)
		{
			// add clicked event
			SGButton sgButton = (iObj as GameObject).AddComponent<SGButton>();
			sgButton.target = this.gameObject;
			sgButton.functionName = "OnClickBossHowToButton";
			
			// add drag
			(iObj as GameObject).AddComponent<UIDragPanelContents>();
		}
	}
}
