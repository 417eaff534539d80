/*
 * Drives the main shop scene, both for the player's own shop and for a visited friend's shop,
 * which `isMyShop` selects. Scene callbacks (`OnShowScene`, `OnAIReady`, `OnPrepare`,
 * `OnPushScene`, `OnPopScene`) gate input through `isPrepared_`. Local ramen sales are batched in
 * the ramen slot and flushed to the server by `DoMultiOmataseAndSell`. Server replies all arrive
 * in `APIEventHandler`, which dispatches on the sender's type name and copies the results into the
 * shared `StatusAccessor.Status`. A scene requested in `nextScene_` is pushed only after the
 * pending sales flush finishes, and boss appearance is a chain: a local roll, then a boss status
 * request, then an instance list request, then `OnBossShown`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// メインシーン
public class Main : SceneController, APIBase.IAPIBaseEventHandler {
	
	/// <summary>
	/// Notification name posted with a "levelup" entry once a locally rolled boss encounter has
	/// been confirmed by the instance list reply.
	/// </summary>
	public const string OnBossShown = "OnBossShown";
	/// <summary>
	/// Notification name posted when a boss encounter ends without a new encounter reported by the
	/// server.
	/// </summary>
	public const string OnBossHidden = "OnBossHidden";
	private const string CLIENT_ID = "YOUR_CLIENT_ID";	// クライアントID
	
	public Map map;
	public Badge deliveryBadge;
	public SoupButton soupButton;
	public RamenButton ramenButton;
	public UISprite deliveryButton;
	public UIRamenSlot RamenSlot;	// スロット表示
	public Medals medals;
	public FriendAction friendAction;	// フレンドアクション
	public FriendInformation friendInformation;	// フレンド情報
	public GameObject towerButton;
	public GameObject towerBadge;
	public bool isEntryTower;
	
	/// <summary>
	/// True until `OnPrepare` has run the one-time own-shop startup block (update dialog,
	/// information, login bonus).
	/// </summary>
	private bool isFirst_;
	/// <summary>
	/// Gate for button, banner, pause and BGM handling; set in `OnPrepare`, cleared when a friend
	/// shop is shown or labor data is reloaded.
	/// </summary>
	private bool isPrepared_;
	/// <summary>
	/// Set after an attack that brings the player's own boss to `MaxMNZK`, or by `BossWasKilled`;
	/// it is passed on as the "levelup" flag of the next boss appearance and then reset.
	/// </summary>
	private bool bossDefeat_;
	/// <summary>
	/// Scene to push once the sales flush started by a boss button or banner completes; consumed
	/// and nulled when pushed.
	/// </summary>
	private string nextScene_;
	/// <summary>
	/// Day index from `GetPeriod` at login; a later larger index triggers the day-changed dialog.
	/// </summary>
	private long lastLogin_;		// 最終ログイン時刻
	private long salesInLogout_;	// ログアウト時点の運搬数の合計
	private long expInLogout_;		// ログアウト時点の運搬数から計算した取得経験値
	/// <summary>
	/// Server-time millisecond stamp of the last resource list request, used to throttle
	/// `UpdateResourceAndBannerList` to one request per 300000 ms.
	/// </summary>
	private long lastAPI_;
	/// <summary>
	/// Result of the local boss encounter roll, held until the boss instance list reply arrives.
	/// </summary>
	private bool isEncount_ = false;
	
	/// <summary>
	/// `Time.time` (seconds) when the scene was last returned to; zero disables the auto-logout
	/// check.
	/// </summary>
	private float _time;
	/// <summary>
	/// Auto-logout limit read from the server status on each frame; zero or missing disables it.
	/// </summary>
	private float _timeOut;
	
	public bool isMyShop = true;
	/// <summary>
	/// Milliseconds added to server time to schedule the next tower event refresh (600000 ms is 10
	/// minutes).
	/// </summary>
	private long updateTimeInterval = 600000;
	/// <summary>
	/// When true, the next slot check reply only applies slot changes and skips the level-up
	/// dialogs and missions.
	/// </summary>
	private bool _silentCheckSlot;
	
	/// <summary>
	/// Server time in ms after which returning to this scene requests the tower event again.
	/// </summary>
	private long updateTowerBadgeTime;
	
	/// <summary>
	/// Together with `ramenTowerSoupId`, forces the tower badge on once this server time has passed
	/// and a soup id is set.
	/// </summary>
	public long ramenTowerSellingRamenTime;
	public string ramenTowerSoupId = string.Empty;
	
	/// <summary>
	/// Persists the pending sales count of the own shop; friend shops keep no local sales.
	/// </summary>
	public override void ClearStatus() {
		if ( !isMyShop ) {
			return;
		}

		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		myStatus.RamenSlot.SaveSales();
	}
	
	protected override string GetSoundName() {
		return "bgm01_base_rough";
	}
	
	public bool IsPrepared {
		get { return isPrepared_; }
	}

	/// <summary>
	/// Music starts only after `OnPrepare` sets the ready flag, which then calls this itself.
	/// </summary>
	protected override void PlayBGM() {
		if ( isPrepared_ ) {
			base.PlayBGM();
		}
	}

	// Use this for initialization
	private void Start() {
		// Marks the first preparation so the startup dialogs in `OnPrepare` run once per instance.
		isFirst_ = true;
		// Starting the throttle here means resource lists are not re-requested until 300000 ms
		// after the scene starts.
		lastAPI_ = APIBase.GetEpochMillsAdjustServer();
		// Each registered name matches a public handler method of this class taking a
		// `Notification`.
		NotificationCenter.DefaultCenter.AddObserver( this, "OnLogin" );
		NotificationCenter.DefaultCenter.AddObserver( this, "OnAIReady" );
		NotificationCenter.DefaultCenter.AddObserver( this, "OnRamenSold" );
		NotificationCenter.DefaultCenter.AddObserver( this, "OnBossClicked" );
		if (isMyShop) {
			// The tower button stays hidden in the own shop until a tower event reply shows the
			// player is entered.
			towerButton.SetActive(false);
			
		}
	}

	private void Update() {
        // Auto-logout only applies in the own shop outside the tutorial while the loaded scene is
        // the main one.
        if ( isMyShop && !V2Tutorial.IsTutorial && Loader.Instance.CurrentScene.name == "Main" ) {
			_timeOut = StatusAccessor.Status.ServerStatus.GetInt("auto_logout_time", 0);
			// Fires once the scene has been showing for the server-given number of seconds since
			// the last return; zeroing `_time` makes the dialog appear only once per timer start.
			if ( _time > 0 && _timeOut > 0 && Time.time >= _time + _timeOut ) {
				_time = 0;
	            MessageDialog.ShowMessage( "ログインし直してください。", RetryLogin, true, null );
	        }
        }
	}

	/// <summary>
	/// Dialog callback: asks the loader to clear state and go back to the title, and resets the
	/// server connection.
	/// </summary>
	private void RetryLogin(Component aSender, Hashtable aData) {
		Loader.Instance.PleaseClear = true;
		Loader.Instance.backTitle = true;
		ServerConnector.Instance.Clear();
	}

	// Notification.OnLogin
	public void OnLogin( NotificationCenter.Notification notification ) {

		// Login handling only concerns the own shop.
		if ( !isMyShop ) {
			return;
		}
		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		NotificationCenter.DefaultCenter.PostNotification( null, "OnChangeStatus");
		// An empty shop name sends the player into the tutorial scene; otherwise the buttons and
		// map layout are refreshed in place.
		if ( string.IsNullOrEmpty( myStatus.ShopStatus.ShopName ) ) {
			// 店名がなかったらチュートリアルへ
			ramenButton.SetRamen();
			soupButton.SetSoup(true);
			Disabler.Hide();
			Loader.Instance.PushScene( "Tutorial", new RamenPacket( string.Empty, null) );
		} else {
			if (map != null) {
				ramenButton.SetRamen();
				soupButton.SetSoup(false);
				map.ChangeLayout(null);
			}
		}
		// Baseline for day-change detection in `OnPause` and `OnPopScene`.
		lastLogin_ = GetPeriod();
		MainUI.SetBossButton(bossDefeat_);
		Menu.initializeButtons();
	}
	
	/// <summary>
	/// Converts adjusted server time to a whole-day index whose boundary is shifted by +9 h then -5
	/// h, a net +4 h, so the index increments at 20:00 UTC. For example, 19:59 UTC on a day gives
	/// the same index as earlier that day, and 20:00 UTC gives index + 1.
	/// </summary>
	private long GetPeriod() {
		long date = APIBase.GetEpochMillsAdjustServer() + (9 * 3600000);
		return (date - (5 * 3600000)) / (24 * 3600 * 1000);
	}

	// アプリがポーズに入った時の処理(ホームボタンを押す)
	public void OnPause( bool pause ) {
		// ポーズに入る時は、ただ運搬数を保存
		// ポーズに戻ったとき、参加なら、日付変更チェック
		if ( V2Tutorial.IsTutorial || !isMyShop || !isPrepared_) {
			return;
		}
		// On resume, a new day index shows the day-changed dialog; otherwise pausing saves sales,
		// and resuming while this is the current scene refreshes slot state and resources.
		if ( !pause &&
			 GetPeriod() > lastLogin_ ) {
			FatalErrorDialog.ShowAsInfo("日付が変わりました", true);
		} else if ( pause ) {
			StatusAccessor.Status.MyStatus.RamenSlot.SaveSales();
		} else if ( Loader.Instance.CurrentScene == Loader.Instance.Main ) {
			DoOperationGetRamenValue();		// ラーメンスロットの状態
			UpdateResourceAndBannerList();
		}
	}
				
	// シーン表示時（予兆）
	public override void OnShowScene( RamenPacket packet) {
		// The status refresh is posted for both shop kinds; the own shop also shows its banner and
		// stops here.
		NotificationCenter.DefaultCenter.PostNotification( this, "OnChangeStatus");
		if ( isMyShop ) {// 自分のお店のメイン以外は、ここでリターン
			NotificationCenter.DefaultCenter.PostNotification( this, "OnShowBanner" );	// bannerAdsicon_homeを表示
			return;
		}
		
		// A friend shop must be prepared again after loading, so input is blocked and the labors
		// are rebuilt for the friend's data.
		isPrepared_ = false;
		if (this.map != null) {
			this.map.ChangeLabors(null);
		}
		
		return;
	}
	
	// 読み込み完了
	public void OnAIReady( NotificationCenter.Notification notification) {
		// With a loading view in the own shop, preparation, including the Android receipt check,
		// waits for the open animation; otherwise it prepares at once without the receipt check
		// and fades out the transition.
		GameObject loading = SGUtils.FindRecursive( Loader.Instance.Loading, "Loading");
		if ( isMyShop && loading != null ) {
			Loader.Instance.voiceLoader.Play("GAME_START");
			loading.GetComponent<LoadingViewControler>().Open(delegate() {
				this.OnPrepare();
			});
		} else {
			OnPrepare(false);
			Transition.Hide(500);
		}
	}
	
	/// <summary>
	/// Pending Android purchase receipts divert to the purchase scene before the ready flag is set,
	/// so a later call prepares again. Once prepared, further calls return early, which makes the
	/// rest run once per preparation.
	/// </summary>
	public void OnPrepare(bool checkReceipts = true) {
		if (APIBase.EXEC_ON_ANDROID) {
			if (checkReceipts && AppPurchase.CheckReceipts()) {
				Loader.Instance.PushScene("BuyRacoin", new RamenPacket(string.Empty, null));
				return;
			}
		}
			
		if (isPrepared_) {
			return;
		}
		
		V2Tutorial.Act("action_opened_main");
		
		NoahUtils.CloseBanner();
		
		isPrepared_ = true;
		PlayBGM();
		UpdateMedals();
		
		if ( isMyShop ) {
			if ( isFirst_ ) {		// 最初だけここを通る
				isFirst_ = false;
				UpdateBadges();
				
				// Runs after the optional update dialog closes, or directly with false when there
				// is none; a positive answer opens the version-up URL first.
				QueryDialog.OnCloseDelegate onClose = delegate(bool iPositive) { 
					if (iPositive) {
						OpenBrowser.Open(OpenBrowser.GetVerUpURL());						
					}
					
					// おしらせ
					APIInformationInformationShow.InformationItem[] infomations = StatusAccessor.Status.Information.Notifications;
					if ( ! V2Tutorial.IsTutorial ) {
						
						// 日跨ぎ判定
						if ( GetPeriod() >= StatusAccessor.Status.MyStatus.ClientData.GetLong(ClientData.ClientDataTypes.InfomationTime, 0)) {
							// 日跨ぎになったので、次のお知らせ表示タイミングをセット
							StatusAccessor.Status.MyStatus.ClientData.SetLong(ClientData.ClientDataTypes.InfomationTime, GetPeriod() + 1);
							StatusAccessor.Status.MyStatus.ClientData.Save();
							
							// 表示するものがあるか
							for (int ix = 0, ixEnd = infomations.Length; ix < ixEnd; ix++) {
								APIInformationInformationShow.InformationItem infomation = infomations[ix];
							}

							DialogLoginInformation.Show(string.Empty, string.Empty);
						}
						// 初めてのログイン時のみ運搬のチェック
						DoMultiOmataseAndSell(false, false);
						
						TrainingObserver observer = TrainingObserver.Instance;
						if (observer != null) {
							// The cleared-training list is fetched only on the observer's first
							// pass with training active, and the first flag is then cleared.
							if (observer.IsFirst && observer.TrainingFlag) {
								observer.GetCleardList();
							}
							observer.IsFirst = false;
						}
						
						if (APISessionLoginBonus.IsFirstLogin) {
							// A one-shot callback that clears itself before showing the login
							// bonus once missions complete.
							Mission.Instance.OnComplete = delegate {
								Mission.Instance.OnComplete = null;
								DialogSessionLoginBonus.Show();
							};
							// tapjoyログイン時に
							if (StatusAccessor.Status.MyStatus.Gold <= 1000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "0～1,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 2000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "1,001～2,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 3000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "2,001～3,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 4000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "3,001～4,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 5000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "4,001～5,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 10000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "5,001～10,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 50000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "10,001～50,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 100000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "5,0001～100,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 500000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "100,000～500,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 1000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "500,001～1,000,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 5000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "1,000,001～5,000,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 10000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "5,000,001～10,000,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 50000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "10,000,001～50,000,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 100000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "50,000,001～100,000,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 500000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "100,000,001～500,000,000");
							} else if (StatusAccessor.Status.MyStatus.Gold <= 1000000000) {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "500,000,001～1,000,000,000");
							} else {
								TapjoyUnity.Tapjoy.SetUserCohortVariable(4, "1,000,000,001～");
							}
						}
						
						
						Mission.Instance.ReleaseMissions();
						
						if ( ! V2Tutorial.IsTutorial ) {
							// The slot check at startup applies slot counts without the level-up
							// dialogs that a real level-up shows.
							_silentCheckSlot = true;
							APIOperationCheckSlot.Exec( this, "-1" );
						}
					} else {
						TrainingObserver observer = TrainingObserver.Instance;
						if (observer != null) {
							observer.IsFirst = false;
						}
					}
					
					Disabler.Hide();
					// Re-enables main UI buttons and drops the loading scene, marking startup as
					// finished.
					Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;
					Loader.Instance.Unload( "Loading");
					Loader.Initialized = true;
				};
						
				// `ShowUpdate` returning false means no dialog took the callback, so it is invoked
				// here with a negative answer.
				if (APIOperationGetNotification.ShowUpdate(onClose) == false) {
					onClose(false);
				}
			}
		} else {
			// Friend shop path: shows the friend's slot, the action panel only for status "A", the
			// information panel, and one random ramen from the slot if any.
			RamenSlot slot = StatusAccessor.Status.FriendStatus.RamenSlot;
			if ( RamenSlot != null ) {
				// スロット表示
				RamenSlot.SetRamenSlot( slot, false, false, null);
			}
			
			if (friendAction != null) {
				if (StatusAccessor.Status.FriendStatus.Status == "A") {
					friendAction.gameObject.SetActive(true);
				} else {
					friendAction.gameObject.SetActive(false);
				}
			}
			
			if (friendInformation != null) {
				friendInformation.gameObject.SetActive(true);
				friendInformation.UpdateContents();
			}
			
			SlotItemRamen ramen = slot.GetRandomRamen();
			if ( ramen != null ) {
				DialogRamen.Show( ramen, false, null);
			}
		}
	}

	// シーン遷移（予兆）
	public override void OnPushScene( RamenPacket packet ) {
		// Sales are flushed before leaving so nothing is lost while another scene is on top.
		DoMultiOmataseAndSell( false, false );
		if (map != null) {
			map.OnPushScene();
		}
		NotificationCenter.DefaultCenter.PostNotification( this, "OnHideBanner" );		// バナー広告icon_homeを消す
		
		// The main object is deactivated while covered and reactivated in `OnPopScene`.
		gameObject.SetActive( false );
	}
	
	// シーン遷移
	public override void DoPopScene( RamenPacket iPacket ) {
		PlayBGM();
		// Returns carrying a friend id, ranking traversal or shop info keep the transition up,
		// because their handlers either jump to another scene or hide it themselves.
		if ( iPacket.Sender != "ShopInfo" &&				// ショップインフォ
			 !iPacket.ContainsKey("friend_muid") &&			// ラーメンフレンズ
			 !iPacket.ContainsKey("friend_rid") &&			// ボスディテール
			 !iPacket.ContainsKey("is_traverse") ) {		// ランキング
			Transition.Hide( 500);			// フェードアウト	
		}
		OnPopScene( iPacket );
	}
		
#region scene change
	public override void OnPopScene( RamenPacket packet) {
		// Restarts the auto-logout timer from the moment of return.
		gameObject.SetActive( true );
		_time = Time.time;

		if ( ! isMyShop ) {
			NetLog.Log.e("OnPopScene");
			return;
		}
		
		// After the tutorial, preparation happens through `OnLogin` and the tutorial handler
		// instead.
		if (packet.Sender != "Tutorial") {
			OnPrepare(false);
		}
		
		// A new day index since login ends the return here with the day-changed dialog.
		if ( !V2Tutorial.IsTutorial && isMyShop && isPrepared_ &&
			 GetPeriod() > lastLogin_ ) {
			FatalErrorDialog.ShowAsInfo("日付が変わりました", true);
			return;
		}
		
		// When the notification API may be called, the input blocker stays up until its reply,
		// which then updates badges; otherwise badges are updated from cached data.
		if (APIOperationGetNotification.Callable) {
			Disabler.Show(true, true);
			APIOperationGetNotification.Exec(this, false);
		} else {
			UpdateBadges();
		}

		//リアル
		if (updateTowerBadgeTime < APIBase.GetEpochMillsAdjustServer()) {
			APITowerGetEvent.Exec(this);
		}
		
		if (map != null) {
			map.OnPopScene();
		}
		UpdateResourceAndBannerList();
		UpdateMedals();
		
		NotificationCenter.DefaultCenter.PostNotification( null, "OnChangeStatus");
		NotificationCenter.DefaultCenter.PostNotification( this, "OnShowBanner" );	// バナー広告icon_homeを表示
		
		// Further handling depends on which scene was popped; unlisted senders only get the common
		// refresh.
		switch ( packet.Sender ) {
			case "Tutorial":
				OnPopTutorial( packet );		// 最初のメイン
				break;
			case "MakeSoup":
				OnPopMakeSoup( packet );
				break;
			case "SellingRamen":
			case "RamenEditor":
				OnPopRamenEdit( packet );
				break;
			case "ShopInfo":
			case "LaborMenu":
				OnPopShopInfo( packet );
				break;
			case "BossDetail":
			case "BossList":
				OnPopBossDetail( packet );
				break;
			case "RamenFriends":
			case "RamenFriendsSearch":
			case "EventLog":
			case "RamenPresentBox":
				OnPopFriends( packet );
				break;
			case "TrainingDetail":
			case "Training":
				OnPopTrainingDetail( packet );
				break;
			case "BuyRacoin":
				UpdateBadges();
				break;
		}
		
		// Ranking traversal returns skip the slot state request.
		if ( !packet.GetBoolValue("is_traverse", false ) ) {
			DoOperationGetRamenValue();		// ラーメンスロットの状態
		}
		
		if (ramenButton != null) {
			ramenButton.SetRamen();
		}
	}
#endregion
	
#region PopScene
	// チュートリアルから戻ってきた時
	public void OnPopTutorial( RamenPacket packet ) {
		if (map != null) {
			map.ChangeLayout(null);
		}
		MainUI.SetBossButton( bossDefeat_ );
	}
	
	// ラーメンを作成して戻る
	private void OnPopMakeSoup( RamenPacket packet ) {
		if (soupButton != null) {
			soupButton.SetSoup(false);
		}
	}
	
	// 作っか食うを終えて戻ってくる
	public void OnPopRamenEdit( RamenPacket packet) {
		// Only a completed edit saves sales and reloads the slot state from the server.
		if ( packet.GetBoolValue( "ramen_completed", false ) ) {
			MyStatus status = StatusAccessor.Status.MyStatus;
			if ( status != null && status.RamenSlot != null ) {
				status.RamenSlot.SaveSales();
			}
			DoOperationGetRamenValue();		// ラーメンスロットの状態
		}
	}
	// お店の外観変更ほかから戻ってくる
	// 処理の呼び出し元がこっちになるので、必ずパケットには値を入れて返すようにすること
	// 通知がくるかもしれないため
	public bool OnPopShopInfo( RamenPacket packet ) {
		if (map != null) {
			// A changed shop location reloads boss status, slot state and workers for the new shop
			// id; the id is parsed as an int and throws if it is not numeric.
			if ( packet.GetBoolValue( "is_change_shop", false ) ) {	// 居場所変更
				Disabler.Show( true, true );
				APIBossBossStatus.Exec(this);	// ボスを非表示に
				APIOperationGetRamenValue.Exec( this, int.Parse(StatusAccessor.Status.MyStatus.ShopStatus.ShopID) );
				APILaborWorkerInfoAll.Exec( this, StatusAccessor.Status.MyStatus.ShopStatus.ShopID );
			} else if ( packet.GetBoolValue( "is_change_avatar", false ) ) { // でか狩からもどり
				// After an avatar change, labors are rebuilt if they changed too; otherwise only
				// the avatars are refreshed.
				if ( !changeLabors() ) {
					map.ChangeAvatar();
				}
				Transition.Hide( 500 );
			} else if ( StatusAccessor.Status.MyStatus.LaborWorkSlot.IsChanged ) {	// 従業員の変更有り
				changeLabors();
			} else {
				Transition.Hide( 500 );
			}
		}
		if ( packet.ContainsKey( "friend_muid") ) {
			string muid = packet.GetStringValue( "friend_muid", string.Empty );
			if ( !string.IsNullOrEmpty( muid ) ) {
				Disabler.Show ( true, true );
				APIOperationGetFriendShopDirect.Exec( this, string.Empty, "1", muid );
				return true;							
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Consumes the labor-changed flag and rebuilds the labors; returns true only when the map
	/// existed to rebuild. The flag is cleared even when there is no map.
	/// </summary>
	private bool changeLabors() {
		LaborWorkSlot slot = StatusAccessor.Status.MyStatus.LaborWorkSlot;
		if ( slot.IsChanged ) {
			slot.IsChanged = false;
			if (map != null) {
				map.ChangeLabors(null);
				return true;
			}
		}
		return false;
	}
	
	// ボス関係のショップ情報から戻ってくる
	// ボスのフレンドショップから抜けてきた
	// ボスをやっつけるかボスなしかでもどってくる
	private bool OnPopBossDetail( RamenPacket packet ) {
		if ( packet.ContainsKey( "friend_rid") ) {
			string rid = packet.GetStringValue( "friend_rid", string.Empty );
			if ( !string.IsNullOrEmpty( rid ) ) {
				Disabler.Show (true, true);
				APIOperationGetFriendShopDirect.Exec( this, rid, "1", string.Empty );
				return true;							
			}
		} else if ( packet.ContainsKey( "friend_muid") ) {
			string muid = packet.GetStringValue( "friend_muid", string.Empty );
			if ( !string.IsNullOrEmpty( muid ) ) {
				Disabler.Show (true, true);
				APIOperationGetFriendShopDirect.Exec( this, string.Empty, "1", muid );
				return true;							
			}
		} else if ( packet.ContainsKey( "returnfrombosswithkill") ) {
			APIBossBossStatus.Exec(this);
		} else if ( bossDefeat_ ) {
			// A defeated boss with no kill marker is hidden directly instead of asking the server.
			NotificationCenter.DefaultCenter.PostNotification( this, OnBossHidden);
		}
		return false;
	}

	/// <summary>
	/// Same rid-then-muid priority as the boss return; returns true when a friend shop request was
	/// started.
	/// </summary>
	public bool OnPopFriends( RamenPacket packet ) {
		if ( packet.ContainsKey( "friend_rid") ) {
			string rid = packet.GetStringValue( "friend_rid", string.Empty );
			if ( !string.IsNullOrEmpty( rid ) ) {
				Disabler.Show (true, true);
				APIOperationGetFriendShopDirect.Exec( this, rid, "1", string.Empty );
				return true;							
			}
		} else if ( packet.ContainsKey( "friend_muid") ) {
			string muid = packet.GetStringValue( "friend_muid", string.Empty );
			if ( !string.IsNullOrEmpty( muid ) ) {
				Disabler.Show (true, true);
				APIOperationGetFriendShopDirect.Exec( this, string.Empty, "1", muid );
				return true;							
			}
		}
		return false;
	}
	
	public bool OnPopTrainingDetail( RamenPacket packet ) {
		if ( packet.ContainsKey( "friend_muid") ) {
			string muid = packet.GetStringValue( "friend_muid", string.Empty );
			if ( !string.IsNullOrEmpty( muid ) ) {
				Disabler.Show (true, true);
				APIOperationGetFriendShopDirect.Exec( this, string.Empty, "1", muid );
				return true;							
			}
		}
		return false;
	}
	#endregion

#region NGUI parts
	/// <summary>
	/// Ignored until prepared. The button GameObject's name selects the action, and unknown names
	/// do nothing.
	/// </summary>
	public void OnPressButton( object value) {
		if ( !isPrepared_ ) {
			return;
		}
		GameObject btn = value as GameObject;
		string name = btn.name;
		switch (name) {
			case "BtnFriend":
				Loader.Instance.PopAndPush( "RamenFriends", new RamenPacket( string.Empty, null));	// スタックを減らさずにPOP
				return;
			case "BtnEvent":
				Loader.Instance.PushScene( "EventLog", new RamenPacket( string.Empty, null));
				return;
			case "BtnPresent":
				Loader.Instance.PushScene( "RamenPresentBox", new RamenPacket( string.Empty, null));
				return;
			case "BtnThanks":
				Loader.Instance.PushScene( "ThanksGacha", new RamenPacket( string.Empty, null));
				return;
			case "BtnBoss":
				// The boss list opens only after the sales flush finishes, from the flush reply or
				// at once when there is nothing to send.
				nextScene_ = "BossList";
				DoMultiOmataseAndSell(false, false);
				return;
			case "BtnSoup":
				V2Tutorial.Act("action_click_main_makesoup");
				Loader.Instance.PushScene( "MakeSoup", new RamenPacket( "soup_slot_no", 1) );
				return;
			case "BtnRamen":
				V2Tutorial.Act("action_click_main_makeramen");
				Loader.Instance.PushScene( "SellingRamen", new RamenPacket( "ramen_slot_no", 1) );
				return;
			case "BtnDelivery":
				// Delivery opens only at or above the server's playable level; a missing setting
				// defaults to level 0.
				if (StatusAccessor.Status.MyStatus.Level >= StatusAccessor.Status.ServerStatus.GetInt("delivery_playable_level", 0)) {
					Debug.LogWarning("deli");
					Loader.Instance.PopAndPush("Delivery", new RamenPacket( string.Empty, null));
				}
				return;
			case "BtnRamenTower":
				// The ranking scene is chosen only when the event is not more than 1800 before
				// `EndDate` and matching is in progress; every other case opens the tower scene.
				if (APITowerGetEvent.EndDate - 1800 > APIBase.GetEpochMillsAdjustServer()) {
					Loader.Instance.PushScene("RamenTower", new RamenPacket( string.Empty, null));
				} else if (APITowerGetEvent.IsMatching) {
					Loader.Instance.PushScene("RankingRamenTower", new RamenPacket( string.Empty, null));
				} else {
					Loader.Instance.PushScene("RamenTower", new RamenPacket( string.Empty, null));
				}
				return;
		}
	}
	
	/// <summary>
	/// Options without "banner" name a scene, optionally with a parameter after the first
	/// underscore; options with "banner" carry URLs terminated by ';'.
	/// </summary>
	public void OnPressBanner( string opt ) {
		if ( !isPrepared_ || string.IsNullOrEmpty( opt ) ) {
			return;
		}
		if ( opt.IndexOf("banner") < 0 ) {
			// Boss scenes are refused with a message below the server's playable level.
			if (opt == "BossDetail" || opt == "BossList") {
				int playableLevel = StatusAccessor.Status.ServerStatus.GetInt("rb_playable_level", 0);
				if (StatusAccessor.Status.MyStatus.Level < playableLevel) {
					MessageDialog.ShowMessage("スペシャルゲストをもてなせるのは\nレベル " + playableLevel + " になってからです。", null, false, null);
					return;
				}
			}
			
			switch (opt) {
				// ガチャ関係はCyber連動
				case "Cyber":
					Loader.Instance.CallCyber();
					return;
				case "BossList":
					nextScene_ = "BossList";
					DoMultiOmataseAndSell(false, false);
					return;
			}

			string sceneName = opt;
		
			RamenPacket pack = new RamenPacket( string.Empty, null);
			// Splits at the first underscore, for example "Scene_a_b" pushes "Scene" with opt
			// "a_b".
			if ( sceneName.Contains("_") ) {
				int i = sceneName.IndexOf("_");
				string parameter = sceneName.Substring(i+1);
				sceneName = sceneName.Substring(0, i);
				pack.SetValue("opt", parameter);
			}
			Loader.Instance.PushScene( sceneName, pack );
		} else {
		
			string urlString = string.Empty;
			int iIos = opt.IndexOf("banner_ios_");
			int iAndroid = opt.IndexOf("banner_android_");
		
			// Platform tokens take priority over the generic one: "banner_ios_X;banner_android_Y;"
			// opens Y on Android and X on iPhone. If only the other platform's token exists, or
			// the platform is neither, no URL is opened.
			if ( (iIos >= 0) || (iAndroid >= 0) ) {		// 特定端末専用のURLが存在
				if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
					if ( iIos >= 0 ) {
						int start = iIos + "banner_ios_".Length;
						int end = opt.IndexOf(";", iIos);
						int length = end - start;
						urlString = opt.Substring(start, length);
					}
				} else if ( Application.platform == RuntimePlatform.Android ) {
					if ( iAndroid >= 0 ) {
						int start = iAndroid + "banner_android_".Length;
						int end = opt.IndexOf(";", iAndroid);
						int length = end - start;
						urlString = opt.Substring(start, length);
					}
				}
			} else {								// 汎用URL
				int i = opt.IndexOf( "banner_" );
				if ( i >= 0) {
					int start = i + "banner_".Length;
					int end = opt.IndexOf( ";", i);
					int length = end - start;
					urlString = opt.Substring(start, length);
				}
			}
			if ( urlString != string.Empty ) {
				Application.OpenURL( urlString );
			}
		}
	}
#endregion
	
#region status
	/// <summary>
	/// The notification's "order" entry is the sold ramen; its sell count is bumped so the next
	/// flush reply can subtract it.
	/// </summary>
	public void OnRamenSold( NotificationCenter.Notification notification ) {
		if ( !isMyShop ) {
			return;
		}
		// 売れた時はボスかどうかチェック
		Dictionary<string, object> data = notification.data;

		if ( data != null && data.ContainsKey( "order" ) ) {
			SlotItemRamen ramen = data[ "order" ] as SlotItemRamen;
			ramen.SellCount += 1;

			RamenSold( ramen );
			// ゲストイベントの参加条件などチェック
			int playableLevel = StatusAccessor.Status.ServerStatus.GetInt("rb_playable_level", 0);
			BossStatus boss = StatusAccessor.Status.BossStatus;
			if ( boss.BossEnable && StatusAccessor.Status.MyStatus.Level >= playableLevel ) {
				// ボスと遭遇しているかどうか
				if ( ! boss.IsEncount ) {
					// `Random.Range` with ints yields 0 to 99, so the encounter chance is the
					// combined odds in percent; for example 3 + 2 gives 5 of 100 rolls. The roll
					// is made only when no boss is already encountered.
					isEncount_ = UnityEngine.Random.Range( 0, 100 ) < ( StatusAccessor.Status.MyStatus.RamenSlot.BossOdds + SGUtils.BossOddsRate( boss ) );
					if ( isEncount_ ) {
						APIBossBossStatus.Exec( this);	// サーバ側の再抽選を入れてここのセットアップをしていく
					}
				}
			}
			MyStatus status = StatusAccessor.Status.MyStatus;
			// Reaching the next-level experience locally flushes sales, so the server computes the
			// level-up; zero `NextExp` is skipped.
			if ( status.NextExp != 0 && status.Exp >= status.NextExp ) {
				DoMultiOmataseAndSell( false, false );
			}
		}
	}
	
	/// <summary>
	/// Applies a sale locally: one fewer in stock, with gold and experience including bonuses.
	/// These values are overwritten by the server's figures in the flush reply. Missions are
	/// credited with the base price and experience only.
	/// </summary>
	public void RamenSold ( SlotItemRamen item ) {
		if ( item == null ) {
			return;							// ショップが増えて落ちないように
		}
		MyStatus status = StatusAccessor.Status.MyStatus;

		item.Count -= 1;
		ramenButton.SetRamen();
		status.Gold += item.SellPrice + item.SalesBonus;
		status.Exp += item.Exp + item.ExpBonus;
		
		Mission.Instance.SoldRamen(1);
		Mission.Instance.EarnedGold(item.SellPrice);
		Mission.Instance.GotExp(item.Exp);
	}
#endregion
	
#region status
	// 全ラーメンを運んで送る
	// acceptZero = true : ボスへの攻撃など
	public void DoMultiOmataseAndSell( bool acceptZero = false, bool forceAll = false ) {
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		BossStatus boss = StatusAccessor.Status.BossStatus;
		int[] sales;
		RamenSlot ramenSlot = myStatus.RamenSlot;
		sales = ramenSlot.GetSales( acceptZero, forceAll );
		// Logout totals are captured before `ClearSales` so the flush reply can show them.
		salesInLogout_ = ramenSlot.SalesInLogout;
		expInLogout_ = ramenSlot.ExpInLogout;
		if ( sales != null ) {
			Disabler.Show( true, true );
			if ( boss.BossEnable && boss.IsEncount ) {
				// Time since the encounter in server ms, clamped to zero if the encounter stamp is
				// ahead of the clock.
				long encountTime = APIBase.GetEpochMillsAdjustServer() - boss.EncountDate;
				if ( encountTime < 0 ) {
					encountTime = 0;
				}
				// ボス存在下
				APIOperationMultiOmataseAndSell.Exec( this, myStatus.ShopStatus.ShopID, sales, true, encountTime);
			} else {
				APIOperationMultiOmataseAndSell.Exec( this, myStatus.ShopStatus.ShopID, sales, false, 0);
			}
		} else {
			if (ramenButton != null) {
				ramenButton.SetRamen();
			}
			// With nothing to send, a pending scene is pushed immediately, since no reply will
			// push it.
			if (!String.IsNullOrEmpty(nextScene_)) {
				Loader.Instance.PushScene(nextScene_, new RamenPacket( string.Empty, null));
				nextScene_ = null;
			}
		}		
		// Runs on both paths after the request is built; sales recorded afterwards are picked up
		// by the reply handler.
		ramenSlot.ClearSales();
	}
	
	/// <summary>
	/// Blocks input until `OnOperationGetRamenValue` arrives; the shop id must parse as an int.
	/// </summary>
	public void DoOperationGetRamenValue() {	// 参加時1回ここを通るのを確認
		Disabler.Show (true, true);
		APIOperationGetRamenValue.Exec( this, int.Parse(StatusAccessor.Status.MyStatus.ShopStatus.ShopID) );
	}
	
#endregion

	
	public void OnBossClicked( NotificationCenter.Notification notification) {
		SoundManager.PlaySE( "se1" );
		// Marks this as a normal boss rather than a tower boss before the detail scene opens.
		BossManager.Instance.IsTower = false;
		nextScene_ = "BossDetail";
		
		// Zero sales are accepted so the request, with its encounter time, always goes to the
		// server before the boss detail opens.
		DoMultiOmataseAndSell(true, false);
	}
	
	/// <summary>
	/// Copies the server's post-attack user and shop values into the status; the sender is
	/// identified by its type name string.
	/// </summary>
	public void OnBossAttack( APIBase iSender, bool success ) {
		if(!success) return;
		string str = iSender.GetType().ToString();
		if (str == "APIBossAttack") {
			MyStatus myStatus = StatusAccessor.Status.MyStatus;
			ShopStatus shopStatus = myStatus.ShopStatus;
			myStatus.BaseExp	= APIBossAttack.UserBaseExp;
			myStatus.NextExp	= APIBossAttack.UserNextExp;
			myStatus.Exp		= APIBossAttack.UserExp;
			myStatus.Level		= APIBossAttack.UserLevel;

			myStatus.Stamina				= APIBossAttack.Stamina;
			myStatus.MaxStamina				= APIBossAttack.MaxStamina;
			myStatus.NextStaminaAddTime		= APIBossAttack.NextStaminaAdTime;

			shopStatus.BaseExp	= APIBossAttack.ShopBaseExp;
			shopStatus.NextExp	= APIBossAttack.ShopNextExp;
			shopStatus.Exp		= APIBossAttack.ShopExp;
			shopStatus.Level	= APIBossAttack.ShopLevel;
			myStatus.Gold		= APIBossAttack.CurrentGold;
			
			// Defeat counts only for the player's own boss instance whose current value has
			// reached `MaxMNZK`.
			bossDefeat_ = StatusAccessor.Status.BossStatus.TargetBossIns.IsOwn && APIBossAttack.CurMnzk >= StatusAccessor.Status.BossStatus.MaxMNZK;

			// On level-up stamina is refilled and new slot counts and shop interiors are
			// requested.
			if ( APIBossAttack.IsUserLvup ) {	// レベルアップしたらスロットを増やしてもらう
				myStatus.Stamina = myStatus.MaxStamina;
				APIOperationCheckSlot.Exec( this, "-1" );
				APIShopintGetShopIntList.Exec( this, StatusAccessor.Status.MyStatus.ShopID, 0);
			}

			// ボスステータス更新
			APIBossBossStatus.Exec(this);
		} else if(str == "APITowerAttack"){
			MyStatus myStatus = StatusAccessor.Status.MyStatus;
			ShopStatus shopStatus = myStatus.ShopStatus;
			myStatus.BaseExp	= APITowerAttack.UserBaseExp;
			myStatus.NextExp	= APITowerAttack.UserNextExp;
			myStatus.Exp		= APITowerAttack.UserExp;
			myStatus.Level		= APITowerAttack.UserLevel;

			myStatus.Stamina				= APITowerAttack.Stamina;
			myStatus.MaxStamina				= APITowerAttack.MaxStamina;
			myStatus.NextStaminaAddTime		= APITowerAttack.NextStaminaAddTime;

			shopStatus.BaseExp	= APITowerAttack.UserBaseExp;
			shopStatus.NextExp	= APITowerAttack.UserNextExp;
			shopStatus.Exp		= APITowerAttack.UserExp;
			shopStatus.Level	= APITowerAttack.UserLevel;
			myStatus.Gold		= APITowerAttack.CurrentGold;
			
			if (APITowerAttack.IsUserLvup) {	// レベルアップしたらスロットを増やしてもらう
				myStatus.Stamina = myStatus.MaxStamina;
				APIOperationCheckSlot.Exec(this, "-1");
				APIShopintGetShopIntList.Exec( this, StatusAccessor.Status.MyStatus.ShopID, 0);
			}
		}
	}
	
#region APIBaseEventHandler
	/// <summary>
	/// Single reply entry point for every request started with this handler; any failure drops the
	/// blocker and the transition and stops.
	/// </summary>
	public void APIEventHandler( APIBase iSender, bool iSuccess) {
		if ( !iSuccess) {
			Disabler.Hide();
			Transition.Hide(0);
			return;
		}
		if (iSender is APITowerGetEvent) {
			// With the tower button already shown, only badges are refreshed; otherwise an active,
			// entered event reveals the button and badge and opens an entry dialog.
			if (towerButton.activeSelf) {
				UpdateBadges();
			}
			else if (APITowerGetEvent.EndDate > APIBase.GetEpochMillsAdjustServer() && APITowerGetEvent.IsEntry) {
				PlayerPrefs.SetInt("towerPrev", 1);
				towerButton.SetActive(true);
				towerBadge.SetActive(true);
				isEntryTower = true;
				// The newer entry dialog is used only before the event begins with matching mode
				// 2; all other cases use the old dialog.
				if (APITowerGetEvent.BeginDate >= APIBase.GetEpochMillsAdjustServer()) {
					if (StatusAccessor.Status.ServerStatus.GetInt("tower_matching_mode", 0) == 2) {
						GameObject obj = (GameObject)Instantiate(Resources.Load("DialogRamenTowerEntry"));
						obj.GetComponent<DialogRamenTowerEntry>().Initialize();
						DialogManager.Instance.Show(null, obj, null, 0, false);					
					} else {
						GameObject obj = (GameObject)Instantiate(Resources.Load("DialogRamenTowerEntryOld"));
						obj.GetComponent<DialogRamenTowerEntryOld>().Initialize();
						DialogManager.Instance.Show(null, obj, null, 0, false);										
					}
				} else{
					GameObject obj = (GameObject)Instantiate(Resources.Load("DialogRamenTowerEntryOld"));
					obj.GetComponent<DialogRamenTowerEntryOld>().Initialize();
					DialogManager.Instance.Show(null, obj, null, 0, false);										

				}
			}
		}
		// The blocker stays up only for a notification reply carrying an update that has not been
		// shown, so the update dialog is seen first.
		if (!(iSender is APIOperationGetNotification) || !APIOperationGetNotification.HasUpdate || APIOperationGetNotification.Shown) {
			Disabler.Hide();
		}

		if ( iSender is APIInformationInformationShow ) {
			Disabler.Hide();
			StatusAccessor.Status.Information.Update( APIInformationInformationShow.InformationItems );
			Loader.Instance.MainUI.GetComponent<MainUI>().infomation.GetComponent<InfomationTicker>().UpdateLabel();
			return;
		}

		// Dispatch compares type name strings, so renaming a reply class silently stops its
		// handling here.
		string str = iSender.GetType().ToString();
		if (str == "APIOperationMultiOmataseAndSell") {
			OnOperationMultiOmataseAndSell( iSender as APIOperationMultiOmataseAndSell);
		} else if (str == "APIOperationGetFriendShopDirect") {
			OnOperationGetFriendShopDirect( iSender as APIOperationGetFriendShopDirect);
		} else if (str == "APIBossBossStatus") {
			OnBossBossStatus( iSender as APIBossBossStatus);
		} else if (str == "APIOperationCheckSlot") {
			OnOperationCheckSlot( iSender as APIOperationCheckSlot);
		} else if (str == "APIOperationGetRamenValue") {
			OnOperationGetRamenValue( iSender as APIOperationGetRamenValue);
		} else if (str == "APILaborUserLaborWork") {
			OnLaborUserLaborWork( iSender as APILaborUserLaborWork);
		} else if (str == "APILaborWorkerInfoAll") {
			OnAPILaborWorkerInfoAll( iSender as APILaborWorkerInfoAll);
		} else if (str == "APIShopintGetShopIntList") {
			OnShopintGetShopList( iSender as APIShopintGetShopIntList );
		} else if (str == "APIOperationGetNotification") {
			OnOperationGetNotification( iSender as APIOperationGetNotification);
		} else if (str == "APIMasterspGetResourceList") {			// リソース差し替え
			// Resource replacement is preloaded, and `OnResourceListLoad` requests the banner list
			// when it finishes.
			ListedAssetLoader.PreSet(true, OnResourceListLoad);
		} else if ( str == "APIUtilsGetBannerList" ) {	// TopページのBanner
			UpdateBannerList();
			NotificationCenter.DefaultCenter.PostNotification( this, "OnUpdateBanner" );
		} else if ( str == "APIBossBossInsList" ) {
			OnBossBossInsList( iSender as APIBossBossInsList );
		} else if ( str == "APIInformationInformationShow" ) {
			StatusAccessor.Status.Information.Update( APIInformationInformationShow.InformationItems );
        }
	}
	
	/// <summary>
	/// Copies the reply's static arrays into the shared lists, taking exactly the reported sizes
	/// from each.
	/// </summary>
	private void UpdateBannerList()
	{
		List<APIUtilsGetBannerList.Banner> banners = StatusAccessor.Status.BannerList;
		// The main banner list and the gacha banner list are both rebuilt on every fetch.
		banners.Clear();
		for (int i = 0, end = APIUtilsGetBannerList.BannerListSize; i < end; i++)
		{
			banners.Add(APIUtilsGetBannerList.Banners[i]);
		}
		
		banners = StatusAccessor.Status.GachaBannerList;
		banners.Clear();
		for (int i = 0, end = APIUtilsGetBannerList.BannerListSizeTop; i < end; i++)
		{
			banners.Add(APIUtilsGetBannerList.BannerTops[i]);
		}
		
		return;
	}
	
	// 運搬してラーメンを提供したら
	private void OnOperationMultiOmataseAndSell( APIOperationMultiOmataseAndSell iSender ) {
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		myStatus.BaseExp	= APIOperationMultiOmataseAndSell.UserBaseExp;
		myStatus.NextExp	= APIOperationMultiOmataseAndSell.UserNextExp;
		myStatus.Exp		= APIOperationMultiOmataseAndSell.UserExp;
		myStatus.DoLevelUp	= APIOperationMultiOmataseAndSell.UserLvup;
		myStatus.Level		= APIOperationMultiOmataseAndSell.UserLevel;
		ShopStatus shopStatus = myStatus.ShopStatus;
		shopStatus.BaseExp	= APIOperationMultiOmataseAndSell.ShopBaseExp;
		shopStatus.NextExp	= APIOperationMultiOmataseAndSell.ShopNextExp;
		shopStatus.Exp		= APIOperationMultiOmataseAndSell.ShopExp;
		shopStatus.DoLevelUp = APIOperationMultiOmataseAndSell.ShopLvup;
		shopStatus.Level	= APIOperationMultiOmataseAndSell.ShopLevel;
		if ( APIOperationMultiOmataseAndSell.UserLvup){	// レベルアップしたらスロットを増やしてもらう
			myStatus.Stamina = myStatus.MaxStamina;
			APIOperationCheckSlot.Exec( this, "-1" );
			APIShopintGetShopIntList.Exec( this, StatusAccessor.Status.MyStatus.ShopID, 0);
		}
		
		RamenSlot ramenSlot = StatusAccessor.Status.MyStatus.RamenSlot;
		
		myStatus.Gold = APIOperationMultiOmataseAndSell.UserGold;
		// Each returned slot item sets the remaining count of its slot; unknown slot numbers are
		// skipped.
		for( int i = 0, iEnd = APIOperationMultiOmataseAndSell.RamenSlotNum; i < iEnd; i++) {
			APIOperationMultiOmataseAndSell.RamenSlotItem item = APIOperationMultiOmataseAndSell.RamenSlotItems[i];
			SlotItemRamen ramen = ramenSlot.GetRamen( item.SlotNum );			
			if ( ramen != null ) {
				ramen.Count = item.Remain;
			}
		}
		
		// スロット販売分
		int[] salesTmp = ramenSlot.GetSales( false, false );
		if ( salesTmp != null ) {
			NetLog.Log.d("***** Sell *****");
			for( int i = 0, iEnd = salesTmp.Length; i < iEnd; i++) {
				// The slot number is the value divided by 10000, for example 30012 gives slot 3. A
				// slot not found in the slot list falls back to the stash item when its slot
				// number matches.
				int slot = salesTmp[i] / 10000;
				SlotItemRamen ramen = ramenSlot.GetRamen( slot );
				if ( ramen == null ) {
					ramen = ramenSlot.GetStash();
					if ( (ramen.SlotNo != slot)) {
						ramen = null;
					}
				}
				
				if ( ramen != null ) {
					// ここで0になるはずだが。
					ramen.Count -= ramen.SellCount;
					myStatus.Gold += ramen.SellCount * ramen.SellPrice;
					Mission.Instance.Check(null);
					NetLog.Log.w("OnOperationMultiOmataseAndSell slotNum "+ ramen.SlotNo + " count " + ramen.Count );
					NetLog.Log.w("OnOperationMultiOmataseAndSell myStatus.Gold " + myStatus.Gold );
				}
			}
		}
		
		ramenButton.SetRamen();
		
		// The logout sales dialog is shown once and the totals are reset, so later flushes do not
		// show it again.
		if ( salesInLogout_ > 0 || expInLogout_ > 0 ) {
			DialogSales.Show( salesInLogout_, expInLogout_ );
			salesInLogout_ = expInLogout_ = 0;
		}
		// A server-reported encounter starts the boss status chain; otherwise a locally
		// encountered boss is hidden.
		if ( APIOperationMultiOmataseAndSell.IsEncount ) {
			APIBossBossStatus.Exec(this);
		} else {
			BossStatus boss = StatusAccessor.Status.BossStatus;
			if ( boss.IsEncount ) {
				NotificationCenter.DefaultCenter.PostNotification( this, Main.OnBossHidden);
				
			}
		}		
		
		// The pending scene waits for this reply; missions are checked only when no scene is
		// pushed.
		if ( ! String.IsNullOrEmpty(nextScene_ )) {
			Loader.Instance.PushScene( nextScene_, new RamenPacket( string.Empty, null));
			nextScene_ = null;
		} else {
			Mission.Instance.Check(null);
		}
	}
	
	/// <summary>
	/// Builds the friend status from the reply and replaces this scene with the friend's main
	/// scene.
	/// </summary>
	private void OnOperationGetFriendShopDirect(APIOperationGetFriendShopDirect iSender) {
		StatusAccessor.Status.FriendStatus.SetUp();
		
		Loader.Instance.PopAndPush( "FriendMain", new RamenPacket( string.Empty, null ));
	}
	
	// ボスステータス 詔納入った所
	private void OnBossBossStatus(APIBossBossStatus iSender) {
		// The instance list is requested only when a boss is enabled, and that reply may show the
		// boss.
		StatusAccessor.Status.BossStatus.SetUp();
		if ( StatusAccessor.Status.BossStatus.BossEnable ) {
			// ボスリストインスタンスを取る
			APIBossBossInsList.Exec(this, StatusAccessor.Status.BossStatus.RBId );
		}
		return;
	}
	
	// ボスリストインスタンスを取るAPIを読む
	private void OnBossBossInsList( APIBossBossInsList iSender ) {
		// ボスが出現かどうかチェック
		if ( isEncount_ ) {
			Dictionary<string, object> data = new Dictionary<string, object>();
			BossStatus boss = StatusAccessor.Status.BossStatus;
			boss.IsEncount = true;
			boss.EncountDate = APIBase.GetEpochMillsAdjustServer();
			boss.EscapeDate = long.MaxValue;
			data.Add("levelup", bossDefeat_ );
			
			NotificationCenter.DefaultCenter.PostNotification(this, Main.OnBossShown, data);
			
			MainUI.SetBossButton( bossDefeat_ );
			bossDefeat_ = false;
			isEncount_ = false;
		}
	}
	
	// 生産スロットを取得
	private void OnOperationCheckSlot( APIOperationCheckSlot iSender ) {
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		int i = 0;
		int iEnd = APIOperationCheckSlot.SlotTypeCount;
		for( ; i < iEnd; i++) {
			APIOperationCheckSlot.SlotProp prop = APIOperationCheckSlot.SlotProps[i];
			if ( prop.SlotType == 1 ) {
				for ( int j = 0; j < prop.SlotDelta; j ++ ) {
					myStatus.RamenSlot.Gold = prop.Gold;
					myStatus.RamenSlot.Coin = prop.Coin;
					myStatus.RamenSlot.Level = prop.Level;
					myStatus.RamenSlot.Add(null);
				}
			} else if ( prop.SlotType == 2 ) {
				for ( int j = 0; j < prop.SlotDelta; j ++ ) {
					myStatus.SoupSlot.Gold = prop.Gold;
					myStatus.SoupSlot.Coin = prop.Coin;
					myStatus.SoupSlot.Level = prop.Level;
					myStatus.SoupSlot.Add(null);
				}
			} else if ( prop.SlotType == 3 ) {
				if ( prop.SlotDelta > 0 ) {
					StatusAccessor.Status.MyStatus.ToppingSlotCount += prop.SlotDelta;
				}
			}
		}
		
		// The silent flag is consumed by one reply and skips the dialogs and the banner update.
		if ( _silentCheckSlot ) {
			_silentCheckSlot = false;
			return;
		}
		
		// ここでレベル
		if( ! V2Tutorial.IsTutorial ) {
			// Outside the tutorial a slot check reply is treated as a level-up and shows its
			// dialogs.
			DialogLevelUp.Show(null);
			LevelUpGachaDialog.Show();
			
			Mission.Instance.LevelUp();		// レベルアップミッションチェック
		} else {
			Loader.Instance.Main.GetComponent<Main>().ramenButton.SetRamen();
			Loader.Instance.Main.GetComponent<Main>().soupButton.SetSoup(false);
		}

		NotificationCenter.DefaultCenter.PostNotification(this, "OnUpdateBanner");
	}
	
	// 店の状態（ラーメンスロット状態）を取得
	private void OnOperationGetRamenValue( APIOperationGetRamenValue iSender ) {
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		RamenSlot ramenSlot = myStatus.RamenSlot;
		ramenSlot.SetUpItems(true);
		
		if ( ramenSlot.SalesInLogout > 0 || ramenSlot.ExpInLogout > 0 ) {
			DoMultiOmataseAndSell( false, false );
		}
		
		// チュートリアル推奨
		if ( V2Tutorial.IsTutorial ) {
			map.ChangeAllAvatar();
		}
		
		if ( ramenButton != null ) {
			ramenButton.SetRamen();
		}
	}
	
	/// <summary>
	/// Labor reloads clear the ready flag, blocking button, banner and pause handling until
	/// preparation runs again, and rebuild the map layout.
	/// </summary>
	private void OnLaborUserLaborWork( APILaborUserLaborWork iSender ) {
		isPrepared_ = false;
		StatusAccessor.Status.MyStatus.LaborWorkSlot.SetUpItems();
		map.ChangeLayout(null);
	}
	
	private void OnAPILaborWorkerInfoAll( APILaborWorkerInfoAll iSender ) {
		isPrepared_ = false;
		StatusAccessor.Status.MyStatus.LaborWorkSlot.SetUpItems();
		StatusAccessor.Status.MyStatus.SpLaborWorkSlot.SetUpItems();
		StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.SetUpItems();
		map.ChangeLayout(null);
	}

	public void OnShopintGetShopList( APIShopintGetShopIntList iSender ) {
		StatusAccessor.Status.Master.SetUpShopInteriorList();
	}
	
	// お知らせAPIを実行
	public void DoOperationGetNotification() {
		APIOperationGetNotification.Exec( this, true );
	}
	
	// cmd=itt_from_usが来たら、ボタンの色と、バッジにつながる
	public void OnOperationGetNotification( APIOperationGetNotification iSender ) {
		if ( APIOperationGetNotification.HasUpdate ) {
			APIOperationGetNotification.ShowUpdate(null);
		}
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		myStatus.PresentBoxCount = APIOperationGetNotification.PresentBoxCount;
		myStatus.BossReqCount = APIOperationGetNotification.BossReqCount;
		myStatus.FriendReqCount = APIOperationGetNotification.FriendReqCount;
		myStatus.ThanksGachaCount = APIOperationGetNotification.ThanksGachaCount;
		
		UpdateBadges();
		return;
	}
#endregion
	
#region NGUIEvent
	/// <summary>
	/// The tower badge shows while the event has not ended if a boss is encountered, matching is on
	/// with a stored tower id differing from the event's, the selling time has passed with a soup
	/// set, or the player has just entered.
	/// </summary>
	private void UpdateBadges() {
		MainUI.UpdateBadges();
		
		if (deliveryBadge != null) {
			deliveryBadge.Show( APIDeliveryDeliveryList.GetDeliveryCompleteCount() );
		}
		
		if (APITowerGetEvent.EndDate > APIBase.GetEpochMillsAdjustServer()) {			
			towerBadge.SetActive(
				APITowerGetStatus.IsEncounter ||					//鍋ボス存在
				APITowerGetEvent.IsEncount ||						//鍋ボス存在
				(APITowerGetEvent.IsMatching && //マッチング中で
				PlayerPrefs.GetString("ramenTowerId", string.Empty) != APITowerGetEvent.TowerEventId)  //ボスを倒したすぐ後
			);

			if (ramenTowerSellingRamenTime != 0 && ramenTowerSoupId != string.Empty && ramenTowerSellingRamenTime < APIBase.GetEpochMillsAdjustServer()) {
				towerBadge.SetActive(true);
			}
			
			if (isEntryTower) {
				towerBadge.SetActive(true);
			}
		} else {
			towerBadge.SetActive(false);
		}
		
		// Schedules the next tower event refresh 600000 ms ahead, only once the previous time has
		// passed; for example at t=1000000 the next refresh becomes due at 1600000.
		if (updateTowerBadgeTime < APIBase.GetEpochMillsAdjustServer()) {
			updateTowerBadgeTime = APIBase.GetEpochMillsAdjustServer() + updateTimeInterval;

		}
	}
	
	// メダルらの表示非表示
	public void UpdateMedals() {
		// Medals are shown only in a friend's shop.
		if ( medals != null ) {
			medals.ShowMedals( !isMyShop );
		}
	}
#endregion
	
	/// <summary>
	/// Requests resources at most once per 300000 ms of server time; the information ticker is also
	/// refreshed then unless a mission ticker is displayed.
	/// </summary>
	public void UpdateResourceAndBannerList()
	{
		long current = APIBase.GetEpochMillsAdjustServer();
		if (current >= lastAPI_ + 300000)
		{
			APIMasterspGetResourceList.Exec(this, false);
			lastAPI_ = current;
			if (!Mission.Instance.IsTickerDisplayed)
			{
				APIInformationInformationShow.Exec(this, 2);
			}
		}
	}
	
	/// <summary>
	/// Loader progress callback; once index reaches count, the banner list is requested and true is
	/// returned.
	/// </summary>
	public bool OnResourceListLoad( string url, int index, int count, bool success) {
		if ( index >= count ) {
			APIUtilsGetBannerList.Exec(this);
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Records the defeat flag, hides the boss on the map, and asks the server for the new boss
	/// status.
	/// </summary>
	public void BossWasKilled(bool killed = true)
	{
		bossDefeat_ = killed;

		if (map != null && map.manager != null)
		{
			map.manager.OnBossHidden();
		}
		APIBossBossStatus.Exec(this);
	}

	private RamenSlot GetRamenSlot() {
		return ( isMyShop ) ? StatusAccessor.Status.MyStatus.RamenSlot : StatusAccessor.Status.FriendStatus.RamenSlot;
	}
	
	public void AllRamenSell() {
		DoMultiOmataseAndSell( true, true ); // ゲストイベントの為に0運搬を許可,強制売上送信
	}
}
