using System.Security.Cryptography;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System;
using System.Diagnostics;

public class Loader : MonoBehaviour {

	public const int RES_VER = 455;

	public const string SceneLoader = "Loader";
	public const string SceneTitle = "Title";
	public const string SceneLoading = "Loading";
	public const string SceneMain = "Main";
    public const string SceneFriendMain = "FriendMain";
	public const string SceneMainUI = "MainUI";
	public const string SceneTutorial = "Tutorial";
	public const string SceneMakeSoup = "MakeSoup";
	public const string SceneShop = "RamenShop";
	public const string SceneRamenEdit = "RamenEditor";
    public const string SceneLaborEdit = "LaborEdit";
	public const string SceneShopInfo = "ShopInfo";
	public const string SceneInventory = "RamenInventory";
	public const string SceneZukan = "RamenZukan";
	public const string SceneGacha = "RamenGacha";
    public const string SceneGachaContent = "RamenGachaContent";
	public const string SceneRanking = "Ranking";
	public const string SceneBossList = "BossList";
	public const string SceneBossDetail = "BossDetail";
	public const string SceneFreePresent = "RamenFreePresent";
	public const string SceneFreePresentSelectFriend = "RamenFreePresentSelectFriend";
	public const string SceneBuyRacoin = "BuyRacoin";
	public const string SceneShopChange = "ShopChange";
    public const string SceneLocker = "Locker";
	public const string ScenePresentBox = "RamenPresentBox";
	public const string SceneSynthPot = "SynthPot";
	public const string SceneSynthTopping = "SynthTopping";
	public const string SceneEventLog = "EventLog";
	public const string SceneFriends = "RamenFriends";
	public const string SceneFriendsSearch = "RamenFriendsSearch";
	public const string SceneFriendInvite = "FriendInvite";
    public const string SceneRamenEditMotenashi = "RamenEditorMotenashi";
    public const string SceneConfig = "Config";
	public const string SceneOther = "Other";
	public const string SceneMission = "Mission";
	public const string SceneThanks = "ThanksGacha";
	public const string ScenePickup = "Pickup";
    public const string SceneTrainingDetail = "TrainingDetail";
	public const string SceneRankingLarge = "RankingLarge";
	public const string SceneTraining = "Training";
	public const string SceneTransfer = "Transfer";
	public const string SceneLaborTraining = "LaborTraining";
	public const string SceneLaborEvolve = "LaborEvolve";
	public const string SceneLaborMenu = "LaborMenu";
	public const string SceneSellingRamen = "SellingRamen";
	public const string SceneLaborEditWorker = "LaborEditWorker";
	public const string SceneLaborInfo = "LaborInfo";
	public const string SceneCampain = "Campain";
	public const string SceneMenu = "Menu";
	public const string SceneScenario = "Scenario";
	public const string SceneDelivery = "Delivery";
	public const string SceneDeliveryLaborSelect = "DeliveryLaborSelect";
	public const string SceneDeliveryStage = "DeliveryStage";
	public const string SceneRamenEditorDemae = "RamenEditorDemae";
	public const string SceneConcentration = "Concentration";
	public const string SceneTowerMakeRamenNormal = "RamenEditorTowerNormal";
	public const string SceneTowerMakeRamenBoss = "RamenEditorTowerBoss";
	public const string SceneRamenTower = "RamenTower";
	public const string SceneTowerSellingRamen = "TowerSellingRamen";
	public const string SceneRankingRamenTower = "RankingRamenTower";

	private const int DEBUG_MENU_0 = 0;
	private const int DEBUG_MENU_1 = 1;
	private const int DEBUG_MENU_2 = 2;

	public const int TAPJOY_RAID_BOSS_LEVEL = 1;
	public const int TAPJOY_TRAINING_NAMIMORI = 2;
	public const int TAPJOY_TRAINING_OOMORI = 3;
	public const int TAPJOY_KINKA = 4;
	public const int TAPJOY_EVENT = 5;

	public const string PRESS_BACK_FUNCTION_NAME = "PressBack";

	private static Loader instance_;
	public bool backTitle;
	private Dictionary<string, GameObject> dict_ = new Dictionary<string, GameObject>();
	private List<GameObject> sceneStack_ = new List<GameObject>();
	private List<string> loadingScenes_ = new List<string>();
	private List<string> unloadingScenes_ = new List<string>();
	private string sceneName_;
	private RamenPacket packet_;
	private bool processPushScene_;
	private long processPushSceneStarted_;
	private const long PUSHSCENE_DISABLE_TIME = 5000;
	private bool isGameEnd_;
	private int gameEndCount_;
	private int titleBackCount_;
	private bool isBusy_;
	private bool PleaseClear_;
	public bool isTransfer = false;
	private bool isDebugLogin_ = true;
	private int debugLoginId_;
	private int debugState_;
	public string[] TipsMassage;
	public bool firstLogin;

	public delegate void OnGotTowerTutorial(string iText);
	private OnGotTowerTutorial OnGotTowerTutorialDelegate = null;

	public static bool Initialized { get; set; }

	public bool IsDebugLogin { get { return isDebugLogin_; } }

	public int primary_key = 0;
	public Dictionary<int, string> notificationDic = new Dictionary<int, string>();
	public List<int> notificationSecondList = new List<int>();


#if UNITY_ANDROID
	public AndroidJavaObject androidNotification = null;
#endif
	public VoiceLoader voiceLoader;

	void Awake() {
#if UNITY_IPHONE || XIAOMI
		CheckPaymentQueueBinder.CheckPayment();
#endif
		NetLog.Log.Enabled = false;
		if (instance_ == null) {
			instance_ = this;
		}

#if UNITY_ANDROID
		androidNotification = new AndroidJavaObject("com.unity.notification.localNotification");
#endif
		EndDialogManager.Instance.mEndDisabler.SetActive(true);
	}

	void Start() {
		UICamera.mainCamera.clearFlags = CameraClearFlags.Nothing;
		PushScene(SceneTitle, new RamenPacket(string.Empty));
	}

	public static Loader Instance { get { return instance_; } }

	public bool GameEnd {
		get { return isGameEnd_; }
		set { isGameEnd_ = value; }
	}

	public bool IsBusy { get { return isBusy_; } }

	public static bool IsTitle {
		get { return Instance.CurrentScene != null && Instance.CurrentScene.name == SceneTitle; }
	}

	public bool PushScene(string sceneName, RamenPacket packet) {
		if (isBusy_) {
			return false;
		}

		NetLog.Log.d(new object[] { "Loader.PushScene : ", sceneName});

		if (MainUI != null) {
			switch (sceneName) {
			case SceneMain:
				MainUI.GetComponent<MainUI>().GetButton("a_BtnMyShop").selected = true;
				break;
			case SceneShopInfo:
				MainUI.GetComponent<MainUI>().GetButton("b_BtnShop").selected = true;
				break;
			case SceneGacha:
				MainUI.GetComponent<MainUI>().GetButton("c_BtnGacha").selected = true;
				break;
			case SceneShop:
				MainUI.GetComponent<MainUI>().GetButton("d_BtnStore").selected = true;
				break;
			case SceneFriends:
				MainUI.GetComponent<MainUI>().GetButton("g_BtnFriend").selected = true;
				break;
			case SceneBuyRacoin:
			case SceneConfig:
			case SceneMission:
			case ScenePresentBox:
			case SceneEventLog:
			case SceneCampain:
            case SceneTrainingDetail:
			case SceneBossList:
			case SceneSellingRamen:
			case SceneMakeSoup:
				MainUI.GetComponent<MainUI>().GetButton("a_BtnMyShop").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("b_BtnShop").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("c_BtnGacha").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("d_BtnStore").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("g_BtnFriend").selected = false;
				break;
			}
		}

		DebugUtils.Assert(sceneName != string.Empty, "sceneName must not be empty");

        if (sceneName != SceneTitle && sceneName != SceneLoading && sceneName != SceneMain)
        {
            NoahUnity.Noah.Instance.CloseBanner();
        }

		GameObject currentScene = MainUI;
        
		if (currentScene != null) {
			currentScene.GetComponent<MainUI>().HideCheatSheet();
		}


		if (processPushScene_ && APIBase.IntervalOver(processPushSceneStarted_, PUSHSCENE_DISABLE_TIME)) {
			processPushScene_ = false;
		}

        if (processPushScene_)
        {
            return false;
        }

        bool unlock = true;
		try {
			if(
				(CurrentScene != null && CurrentScene.name == sceneName) ||
				IsExist(sceneName) 
			) {
				NetLog.Log.w(new object[] { "Loader.PushScene repetition : ", sceneName});
				return false;
			}

			processPushScene_ = true;
			processPushSceneStarted_ = APIBase.GetEpochMills();

			if (loadingScenes_.IndexOf(sceneName) >= 0) {
				NetLog.Log.w(new object[] { "Loader.PusScene duplicate : ", sceneName});
				return false;
			}
			loadingScenes_.Add(sceneName);

			sceneName_ = sceneName;
			packet_ = packet;

			isBusy_ = true;
			if (Initialized) {
				unlock = false;
				Transition.Show(this.StartLoad);
			} else {
				StartLoad(true);
			}
		}
		finally {
			if (unlock) {
				processPushScene_ = false;
			}
		}
		return true;
	}

	private void StartLoad(bool iSuccess) {
		StartCoroutine("Load");
	}

	private IEnumerator Load() {
		if (packet_ == null) {
			packet_ = new RamenPacket(string.Empty);
		}

		GameObject loadedScene = null;

		if (!dict_.ContainsKey(sceneName_) || dict_[sceneName_] == null) {
			yield return Resources.UnloadUnusedAssets();

			yield return Application.LoadLevelAdditiveAsync(sceneName_);

			loadedScene = GameObject.Find("/" + sceneName_);
			isBusy_ = false;
			if (loadedScene == null) {
				processPushScene_ = false;
				Transition.HideForce();
				FatalErrorDialog.Show("シーンの読み込みに失敗しました", FatalErrorDialog.TYPE_ERROR);
			} else {
				if (!dict_.ContainsKey(sceneName_)) {
					dict_.Add(sceneName_, loadedScene);
				}
			}
		} else {
			loadedScene = dict_[sceneName_];
			loadedScene.SetActive(true);
		}

		Unload();

		if (sceneName_ == SceneLoading) {
			PushScene(SceneMainUI, packet_);
			if (URLs.IsSGServer() && isDebugLogin_) {
				DebugLogin(debugLoginId_);
			} else {
				Login();
			}
			UnloadTitle();
			
		} else if (sceneName_ == SceneMainUI) {
			PushScene(SceneScenario, packet_);
		} else if (sceneName_ == SceneScenario) {
			PushScene(SceneMenu, packet_);
		} else if (sceneName_ == SceneMenu) {
			PushScene(SceneMain, packet_);
		}

		loadingScenes_.Remove(sceneName_);

		yield return 0;
		if (loadedScene == null) {
			NetLog.Log.w(new object[] { "Loader.Load : null" });
		} else { 
			GameObject prevScene = CurrentScene;
			sceneStack_.Add(loadedScene);
			loadedScene.BroadcastMessage("DoShowScene", packet_, SendMessageOptions.DontRequireReceiver);
			if (prevScene != null) {
				prevScene.BroadcastMessage("DoPushScene", packet_, SendMessageOptions.DontRequireReceiver);
			}
			processPushScene_ = false;
		}
	}

	public void Unload() {
		for (int i = 0, n = unloadingScenes_.Count; i < n; i++){
			Unload(unloadingScenes_[i]);
		}
		unloadingScenes_.Clear();
	}

	public void Unload(string sceneName) {
		if (dict_ != null && dict_.ContainsKey(sceneName)) {
			GameObject loadedScene = dict_[sceneName];
			if (loadedScene != null) {
				if (CurrentScene == loadedScene) {
					PopScene(null);
				} else {
					sceneStack_.Remove(loadedScene);
				}
	
				SpriteLoader.Cancel(sceneName);
	
				dict_.Remove(sceneName);
                
				GameObject.Destroy(loadedScene);
			}
            
			System.GC.Collect();
			System.GC.WaitForPendingFinalizers();
			System.GC.Collect();
		}
	}

	public GameObject PopSceneWithName(RamenPacket packet, string sceneName) {
		NetLog.Log.d(new object[] { "Loader.PopSceneWithName : ", sceneName });
		if (CurrentScene.name == sceneName) {
			return PopScene(packet);
		}
		return null;
	}

	public GameObject PopScene(RamenPacket packet) {
		if (sceneStack_.Count == 0) {
			return null;
		}
		if (packet == null) {
			packet = new RamenPacket(string.Empty);
		}

		GameObject c = MainUI;
		if( c != null ) {
			c.GetComponent<MainUI>().HideCheatSheet();
		}

		string sceneName = CurrentScene.name;
		packet.Sender = sceneName;
		packet.SenderObject = CurrentScene;


		GameObject popingScene = CurrentScene;
		sceneStack_.RemoveAt(sceneStack_.Count - 1);

		GameObject unpopingScene = CurrentScene;
		NetLog.Log.d(new object[] { "Loader.PopScene : ", popingScene.name });
		popingScene.BroadcastMessage("DoHideScene", packet, SendMessageOptions.DontRequireReceiver);
		if (unpopingScene != null) {
			if (!unpopingScene.activeSelf) {
				unpopingScene.SetActive(true);
			}
			
            switch (unpopingScene.name)
            {
            case SceneMain:
				if( !packet.GetBoolValue("is_traverse", false) && !packet.ContainsKey("friend_rid") ) {
                    Mission.Instance.ReleaseMissions();
					MainUI.GetComponent<MainUI>().GetButton("a_BtnMyShop").selected = true;
				}
				if (packet.ContainsKey("friend_rid")) {
					MainUI.GetComponent<MainUI>().GetButton("a_BtnMyShop").selected = false;
					MainUI.GetComponent<MainUI>().GetButton("b_BtnShop").selected = false;
					MainUI.GetComponent<MainUI>().GetButton("c_BtnGacha").selected = false;
					MainUI.GetComponent<MainUI>().GetButton("d_BtnStore").selected = false;
					MainUI.GetComponent<MainUI>().GetButton("g_BtnFriend").selected = false;
				}
                break;
            case SceneBuyRacoin:
            case SceneConfig:
            case SceneMission:
            case ScenePresentBox:
            case SceneEventLog:
            case SceneCampain:
			case SceneTrainingDetail:
			case SceneBossList:
				MainUI.GetComponent<MainUI>().GetButton("a_BtnMyShop").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("b_BtnShop").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("c_BtnGacha").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("d_BtnStore").selected = false;
				MainUI.GetComponent<MainUI>().GetButton("g_BtnFriend").selected = false;
                break;
            }

			unpopingScene.BroadcastMessage("DoPopScene", packet, SendMessageOptions.DontRequireReceiver);
        }
		
		popingScene.BroadcastMessage("OnHideScene", packet, SendMessageOptions.DontRequireReceiver);

		PlayCloseSE();
		Unload(sceneName);

		return null;
	}

	public T GetSceneComponent<T>(string sceneName) where T : SceneController {
		GameObject scene = GetScene(sceneName);
		if (scene != null) {
			return scene.GetComponent<T>();
		}
		return null;
	}

	public GameObject GetScene(string sceneName) {
		if (dict_.ContainsKey(sceneName)) {
			return dict_[sceneName];
		}
		return null;
	}

	public GameObject Title {
		get { return GetScene(SceneTitle); }
	}

	public GameObject Main {
		get { return GetScene(SceneMain); }
	}

	public GameObject MainUI {
		get { return GetScene(SceneMainUI); }
	}

	public GameObject Loading {
		get { return GetScene(SceneLoading); }
	}

	public List<GameObject> SceneStack {
		get { return sceneStack_; }
	}

	public GameObject CurrentScene {
		get {
			int count = sceneStack_.Count;
            if (count > 0)
            {
                return sceneStack_[count - 1];
            }
            else
            {
                return null;
            }
		}
	}

	public bool IsExist(string sceneName) {
		foreach( GameObject g in sceneStack_ ) {
			if( g.name == sceneName ) {
				return true;
			}
		}
		return false;
	}
	
	private void Login(int debugId = 0) {
		ServerConnector.ConnectorEventHandler handler = null;
		handler = delegate(APIBase iSender, bool iSuccess) {

			if (iSuccess && iSender is APISessionLogin) {
				int preResVer = PlayerPrefs.GetInt("RES_VER", 0);
				if (RES_VER > preResVer || PlayerPrefs.GetInt("CleanCache") > 0) {
					WWWUtils.ClearCache();
					Caching.CleanCache();
					CreatePlatformUser.PushMUID();
					try {
						Caching.CleanCache();
						BigPrefs.Clear();
					}
					catch(Exception) {
						CreatePlatformUser.PopMUID();
					}
					PlayerPrefs.SetInt("RES_VER", RES_VER);
					PlayerPrefs.SetInt("CleanCache", 0);
				}
				Sender.Instance.Start();
				ServerConnector.Instance.ConnectorEvent -= handler;
			}
		};

		ServerConnector.Instance.ConnectorEvent += handler;
		ServerConnector.Instance.StartLogin(debugId);
	}

	private void DebugLogin(int iDebugId = 1) {
		Login(iDebugId);
	}

	public bool PleaseClear {
		get { return PleaseClear_;}
		set {
			PleaseClear_ = value;
			EndDialogManager.Instance.mEndDisabler.SetActive(true);
		} 
	}

	public void Update() {
		if (PleaseClear) {
			titleBackCount_++;
			if (titleBackCount_ > 2) {
				PleaseClear = false;
				Clear();
				titleBackCount_ = 0;
			}
		} else if (Input.GetKeyDown(KeyCode.Escape) && Input.touchCount == 0) {
			if (Transition.IsShown) {
				Transition.Instance.SendMessage(PRESS_BACK_FUNCTION_NAME);
			} else if (V2Tutorial.IsTutorial) {
                if(Scenario.IsShow) {
                    if(EndDialogManager.IsShow) {
                        EndDialogManager.Instance.GetCreateDialog().SendMessage(PRESS_BACK_FUNCTION_NAME);
                    } else {
                        EndDialogManager.Instance.Show(DialogEndQuery.TYPE.END);
                    }
                }
			} else if (Menu.IsShow) {
				Menu.Hide(string.Empty);
            } else if (DialogLoginInformation.IsShow) {
				WebDialog.Back();
			} else if (RetryDialog.Shown) {
				RetryDialog.GetSelf().SendMessage(PRESS_BACK_FUNCTION_NAME);
			} else if (QueryDialog.GetSelf() != null) {
				QueryDialog.GetSelf().SendMessage(PRESS_BACK_FUNCTION_NAME);
			} else if (EndDialogManager.IsShow) {
				EndDialogManager.Instance.GetCreateDialog().SendMessage(PRESS_BACK_FUNCTION_NAME);
			} else if(DialogManager.Instance.DialogCount > 0) {
				DialogManager.Instance.Current.SendMessage(PRESS_BACK_FUNCTION_NAME);
			} else if (Main != null && MainUI != null) {
				if (Scenario.IsShow) {
					Scenario.Instance.OnClickStage();
				} else if (CurrentScene.name != SceneMain && CurrentScene.name != SceneMainUI) {
					GameObject g = GetCurrentSceneMainObjct(CurrentScene);
					if (g != null) {
						g.SendMessage(PRESS_BACK_FUNCTION_NAME);
					}
				} else if (CurrentScene.name == SceneTitle || !Main.GetComponent<Main>().IsPrepared) {
					EndDialogManager.Instance.Show(DialogEndQuery.TYPE.END);
				} else {
					EndDialogManager.Instance.Show(DialogEndQuery.TYPE.TITLE_BACK);
				}
			} else {
				if (CurrentScene.name == SceneTransfer){
					Loader.Instance.PleaseClear = true;
					Loader.Instance.backTitle = true;
				}
				else{
				EndDialogManager.Instance.Show(DialogEndQuery.TYPE.END);
				}
			}
		} else if (isGameEnd_) {
			gameEndCount_++;
			if (gameEndCount_ > 5) {
				Application.Quit();
			}
		}
	}

	public void Clear(bool iReload = true) {
		Initialized = false;
		foreach(string key in dict_.Keys) {
			GameObject g = dict_[key];
			g.SetActive(true);
			g.BroadcastMessage("ClearStatus", SendMessageOptions.DontRequireReceiver);
			GameObject.Destroy(g);
		}
		dict_.Clear();
		sceneStack_.Clear();

		loadingScenes_.Clear();
		Sender.Instance.Clear();

		DialogManager.Instance.Clear();
		
		NotificationCenter.DefaultCenter.Clear();
		SWFLoader.Clear();
		SpriteLoader.Clear();
		SWFObjectPool.Clear();
        StatusAccessor.Status.Clear();
        ServerConnector.Reset();

		SoundManager.StopAll();
		
		NoahHandler.ClearStatus();

		TrainingObserver.Instance.Clear();

		Disabler.Hide();
		DialogDisabler.Hide();
		EndDialogManager.Instance.Clear();

		Reuse.Clear();

		if( iReload ) {
			Application.LoadLevel(Loader.SceneLoader);
		}
	}

	public static void PlayCloseSE() {
		if (Initialized) {
			SoundManager.PlaySE("se6");
		}
	}

	public void PopAll(RamenPacket packet) {
		StartCoroutine(PopAllCoroutine(packet));
	}

	private void PopAll_(RamenPacket packet) {
		string pushSceneName = packet.GetStringValue("key_push_scene_name", string.Empty);
		switch (pushSceneName) {
		case SceneMain:
			Mission.Instance.ReleaseMissions();
			MainUI.GetComponent<MainUI>().GetButton("a_BtnMyShop").selected = true;
			break;
		case SceneShopInfo:
			MainUI.GetComponent<MainUI>().GetButton("b_BtnShop").selected = true;
			break;
		case SceneGacha:
			MainUI.GetComponent<MainUI>().GetButton("c_BtnGacha").selected = true;
			break;
		case SceneShop:
			MainUI.GetComponent<MainUI>().GetButton("d_BtnStore").selected = true;
			break;
		case SceneFriendMain:
			MainUI.GetComponent<MainUI>().GetButton("g_BtnFriend").selected = true;
			break;
		}

		if(
			!packet.GetBoolValue("is_traverse", false)
			&& !packet.GetBoolValue("key_is_popall", false)
		) {
			Transition.Hide(500);
		}

		try {
			int count = sceneStack_.Count;
			bool isEnable = SoundManager.EnableSE;
			try {
				SoundManager.EnableSE = false;
				while (CurrentScene != this.Main) {
					PopScene(packet);
				}
			}
			finally {
				SoundManager.EnableSE = isEnable;
			}
			if (count != sceneStack_.Count) {
				PlayCloseSE();
			}
		}
		finally {
			Transition.Enabled = true;
		}
		Unload();
	}

	public void PopAndPush(string sceneName, RamenPacket packet) {
		if (packet != null) {
			packet.SetValue("is_traverse", true);
		}
		StartCoroutine(PopAndPushCoroutine(sceneName, packet));
	}

	// 余計なグラフィック効果が走らない様に、配置を最適化
	public IEnumerator PopAndPushCoroutine(string sceneName, RamenPacket packet) {
		Transition.Show(null);

		yield return 0;
		yield return 0;

		PopAll(packet);

		yield return 0;
		yield return 0;

		PushScene(sceneName, packet);
	}


	void OnApplicationPause(bool pause) {
		if (Main != null ) {
			Main.GetComponent<Main>().OnPause(pause);
		}
		NoahUtils.Pause(pause);
#if UNITY_ANDROID

		if (pause) {
			notificationDic.Clear();
			notificationSecondList.Clear();
			if (StatusAccessor.Status.ServerStatus.GetString("push_notification_settings", string.Empty) != string.Empty) {
				string[] param = StatusAccessor.Status.ServerStatus.GetString("push_notification_settings", string.Empty).Split(';');
				string dateString = param[0].Substring(7);
				int startTime = int.Parse(dateString.Substring(0, 4));
				int endTime = int.Parse(dateString.Substring(4, 4));
				int defaultHour = int.Parse(dateString.Substring(4, 2));
				int defaultMin = int.Parse(dateString.Substring(6, 2));
				DateTime soldOutDateTime = default(DateTime);
				int time = 0;
				int tmp = 0;
				bool isChange = false;
				bool onNotify = false;

				string ramenSoldOutTitle = param[1].Length > 5 ? param[1].Substring(5) : string.Empty;
				string soupTitle = param[2].Length > 4 ? param[2].Substring(4) : string.Empty;
				string staminaTitle = param[3].Length > 7 ? param[3].Substring(7) : string.Empty;
				string demaeTitle = param[4].Length > 8 ? param[4].Substring(8) : string.Empty;
				string tenantSoldOutTitle = param[5].Length > 10 ? param[5].Substring(10) : string.Empty;

				//ラーメン売り切れ
				if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.SoldOut, true) && StatusAccessor.Status.MyStatus.RamenSlot.SoldOutTime > 180 ) {
					time = StatusAccessor.Status.MyStatus.RamenSlot.SoldOutTime;
					DateTime nowTime = DateTime.Now;
					soldOutDateTime = nowTime.AddSeconds(StatusAccessor.Status.MyStatus.RamenSlot.SoldOutTime);

					if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.NotPush, true)) {
						tmp = soldOutDateTime.Hour * 100 + soldOutDateTime.Minute;
						if (endTime < startTime) {
							if (tmp > 1200) {
								if (tmp > startTime && tmp < endTime + 2400) {
									DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
									soldOutDateTime = stamp.AddDays(1);
									time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									isChange = true;
								} else {
									//no notify
								}
							} else if (tmp <= 1200 && tmp + 2400 > startTime && tmp < endTime) {
								DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
								soldOutDateTime = stamp.AddDays(1);
								time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
								isChange = true;
							} else {
								//no notify
							}
						} else if (tmp > startTime && tmp < endTime) {
							soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
							time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
							isChange = true;
						} else {
							//no notify
						}
					}
					Notification(ramenSoldOutTitle, time);
					NetLog.Log.d(new object[]{"ラーメン売り切れ通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
				}

				//スープ完成
				if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Soup, true)) {
					SoupSlot slotSoup = StatusAccessor.Status.MyStatus.SoupSlot;

					long minTime = long.MaxValue;
					SlotItemSoup mSoup = null;

					long currentTime = APIBase.GetEpochMillsAdjustServer();
					for (int slot = 1, nSoupSlot = slotSoup.SlotCount; slot <= nSoupSlot; ++slot) {
						SlotItemSoup soup = slotSoup.GetSoup(slot);
						if (soup != null) {
							if (!soup.IsCompleted) {
								if(soup.CompTime < minTime) {
									if (soup.CompTime > currentTime) {
										minTime = soup.CompTime;
										mSoup = soup;
									}
								}
							}
						}
					}
					NetLog.Log.d(new object[]{"soup minTime:" + minTime});
					if (minTime != long.MaxValue && minTime > 0) {
						long currenTime = minTime - APIBase.GetEpochMillsAdjustServer();
						if (currenTime < 0) {
							minTime = 0;
						} else {
							TimeSpan t = new TimeSpan(currenTime * 10000);
							int daysHour = t.Days * 24 + t.Hours;
							int min = t.Minutes;
							int seconds = t.Seconds;
							time = daysHour * 60 * 60 + min * 60 + seconds;
							DateTime nowTime = DateTime.Now;
							soldOutDateTime = nowTime.AddSeconds(time);

							if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.NotPush, true)) {
								tmp = soldOutDateTime.Hour * 100 + soldOutDateTime.Minute;
								if (isChange) {
									time = 0;
								} else if (endTime < startTime) {
									if (tmp > 1200) {
										if (tmp > startTime && tmp < endTime + 2400) {
											DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
											soldOutDateTime = stamp.AddDays(1);
											time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
											onNotify = true;
										} else {
											//no notify
										}
									} else if (tmp <= 1200 && tmp + 2400 > startTime && tmp < endTime) {
										DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
										soldOutDateTime = stamp.AddDays(1);
										time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
										onNotify = true;
									} else {
										//no notify
									}
								} else if (tmp > startTime && tmp < endTime) {
									soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
									time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									onNotify = true;
								} else {
									//no notify
								}
							}
							if (time > 0 && mSoup != null) {
								string itemName = mSoup.ItemName;
								Notification(itemName + soupTitle, time);
								NetLog.Log.d(new object[]{"スープ完成通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
								onNotify = true;
							}
						}
					}
				}


				//出前完了
				if (APIDeliveryDeliveryList.DeliveryItems != null) {
					if(StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.DeliveryPush, true)) {
						long minTime = long.MaxValue;
						int index = 0;
						for (int i = 0; i < APIDeliveryDeliveryList.DeliveryItems.Length; i++) {
							if (APIDeliveryDeliveryList.DeliveryItems [i].CompletionTime < minTime &&
								APIDeliveryDeliveryList.DeliveryItems [i].CompletionTime - APIBase.GetEpochMillsAdjustServer () > 0) {
								minTime = APIDeliveryDeliveryList.DeliveryItems [i].CompletionTime;
								index = i;
							}
						}
						NetLog.Log.d(new object[]{"demae minTime:" + minTime});
						if(minTime > 0 && minTime != long.MaxValue) {
							long currenTime = minTime - APIBase.GetEpochMillsAdjustServer();
							if(currenTime<0) {
								minTime = 0;
							} else {
								TimeSpan t = new TimeSpan(currenTime * 10000);
								int daysHour = t.Days * 24 + t.Hours;
								int min = t.Minutes;
								int seconds = t.Seconds;
								time = daysHour * 60 * 60 + min * 60 + seconds;
								DateTime nowTime = DateTime.Now;
								soldOutDateTime = nowTime.AddSeconds(time);

								if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.NotPush, true)) {
									tmp = soldOutDateTime.Hour * 100 + soldOutDateTime.Minute;
									if (endTime < startTime) {
										if (tmp > 1200) {
											if (tmp > startTime && tmp < endTime + 2400) {
												DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
												soldOutDateTime = stamp.AddDays(1);
												time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
											} else {
												//no notify
											}
										} else if (tmp <= 1200 && tmp + 2400 > startTime && tmp < endTime) {
											DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
											soldOutDateTime = stamp.AddDays(1);
											time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
										} else {
											//no notify
										}
									} else if (tmp > startTime && tmp < endTime) {
										soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
										time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									} else {
										//no notify
									}
								}
								if (time > 0) {
									Notification(APIDeliveryDeliveryList.DeliveryItems [index].MissionName + demaeTitle, time);
									NetLog.Log.d(new object[]{"出前通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
								}
							}
						}
					}
				}

				//スタミナ回復
				if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.Stamina, true)) {
					time = StatusAccessor.Status.ServerStatus.GetInt("rb_stamina_int", 0) * (2 - StatusAccessor.Status.MyStatus.Stamina);
					time += StaminaTimer.Instance.Timer();
					if (time > 0) {
						DateTime nowTime = DateTime.Now;
						soldOutDateTime = nowTime.AddSeconds(time);

						if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.NotPush, true)) {
							tmp = soldOutDateTime.Hour * 100 + soldOutDateTime.Minute;
							if (endTime < startTime) {
								if (tmp > 1200) {
									if (tmp > startTime && tmp < endTime + 2400) {
										DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
										soldOutDateTime = stamp.AddDays(1);
										time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
										if(isChange || onNotify) {
											time = 0;
										}
									} else {
										//no notify
									}
								} else if (tmp <= 1200 && tmp + 2400 > startTime && tmp < endTime) {
									DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
									soldOutDateTime = stamp.AddDays(1);
									time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									if(isChange || onNotify) {
										time = 0;
									}
								} else {
									//no notify
								}
							} else if (tmp > startTime && tmp < endTime) {
								soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
								time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
								if(isChange || onNotify) {
									time = 0;
								}
							} else {
								//no notify
							}
						}
						if (time > 0) {
							Notification(staminaTitle, time);
							NetLog.Log.d(new object[]{"スタミナ回復通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
						}
					}
				}

				long firstBootTime = 0;
				if (PlayerPrefs.HasKey("FirstBootTicks")) {
					firstBootTime = long.Parse(PlayerPrefs.GetString("FirstBootTicks"));
				}

				if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.TowerRamenSoldOutPush, true)) {
					//完売時間
					long towerSoldOutTime = 0;
					if (APITowerGetStatus.Members != null) {
						for (int index = 0; index < APITowerGetStatus.Members.Length; index++) {
							if(APITowerGetStatus.Members[index].RId == StatusAccessor.Status.MyStatus.RID) {
								towerSoldOutTime = APITowerGetStatus.Members[index].RamenSoldout;
								break;
							}
						}
						if(towerSoldOutTime > APIBase.GetEpochMillsAdjustServer()) {
							long currenTime = towerSoldOutTime - APIBase.GetEpochMillsAdjustServer();
							TimeSpan t = new TimeSpan(currenTime * 10000);
							int daysHour = t.Days * 24 + t.Hours;
							int min = t.Minutes;
							int seconds = t.Seconds;
							time = daysHour * 60 * 60 + min * 60 + seconds;
							DateTime nowTime = DateTime.Now;
							soldOutDateTime = nowTime.AddSeconds(time);

							if (StatusAccessor.Status.MyStatus.ClientData.GetBool(ClientData.ClientDataTypes.NotPush, true)) {
								tmp = soldOutDateTime.Hour * 100 + soldOutDateTime.Minute;
								if (endTime < startTime) {
									if (tmp > 1200) {
										if (tmp > startTime && tmp < endTime + 2400) {
											DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
											soldOutDateTime = stamp.AddDays(1);
											time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
											onNotify = true;
										} else {
											//no notify
										}
									} else if (tmp <= 1200 && tmp + 2400 > startTime && tmp < endTime) {
										DateTime stamp = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
										soldOutDateTime = stamp.AddDays(1);
										time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
										onNotify = true;
									} else {
										//no notify
									}
								} else if (tmp > startTime && tmp < endTime) {
									soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, defaultHour, defaultMin, 0);
									time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									onNotify = true;
								} else {
									//no notify
								}
							}
							if (time > 0) {
								Notification(tenantSoldOutTitle, time);
								NetLog.Log.d(new object[]{"提供中ラーメン完売通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
							}
						}
					}
				}


				for (int i = 1; i < param.Length; i++) {
					if (param[i].Length <= 1) {
						continue;
					}
					string type = param[i].Substring(0, 4);
					if (type == "type") {
						int pushType = int.Parse(param[i].Substring(4));
						int day = int.Parse(param[i + 1].Substring(4));
						string pushNotifyValue = param[i + 2].Substring(4);
						int pushHour = int.Parse(pushNotifyValue.Substring(0, 2));
						int pushMin = int.Parse(pushNotifyValue.Substring(2, 2));
						string pushMessage = param[i + 3].Substring(4);
						bool isSetTimeFinished = false;

						switch(pushType) {
						case 1://N日間ログインしていないユーザー
							DateTime nowDateTime = DateTime.Now;
							if(nowDateTime.Hour > pushHour) {
								isSetTimeFinished = true;
							} else if (DateTime.Now.Hour == pushHour) {
								if (DateTime.Now.Minute > pushMin) {
									isSetTimeFinished = true;
								}
							} 
							if (isSetTimeFinished) {
								day = day + 1;
							}
							nowDateTime = DateTime.Now;
							soldOutDateTime = nowDateTime.AddDays(day);
							soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, pushHour, pushMin, 0);
							time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
							NetLog.Log.d(new object[]{"N日間ログインしていないユーザー通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
							Notification(pushMessage, time);
							break;
							
						case 2://初回起動からN日間ログインしていないユーザー--仕様変更（日付→ユーザー）
							//時間判定用
							if (firstBootTime > 0 && firstLogin) {
								DateTime first = new DateTime(firstBootTime);
								if (first.Hour > pushHour) {
									isSetTimeFinished = true;
								} else if (first.Hour == pushHour && first.Minute > pushMin) {
									isSetTimeFinished = true;
								}
								
								if (isSetTimeFinished) {
									day = day + 1;
								}
								first = new DateTime(firstBootTime);
								soldOutDateTime = first.AddDays(day);
								soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, pushHour, pushMin, 0);
								
								if(soldOutDateTime.Ticks > DateTime.Now.Ticks) {
									time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									NetLog.Log.d(new object[]{"初回起動からN日間ログインしていないユーザーへの通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
									Notification(pushMessage, time);
								}
							}
							break;
							

						case 3://任意の初回起動から（？）日経過した次の日..
							if (firstBootTime > 0 && firstLogin) {
								DateTime firstDateTime = new DateTime(firstBootTime);
								soldOutDateTime = firstDateTime.AddDays(day);
								soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, pushHour, pushMin, 0);
								time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
								NetLog.Log.d(new object[]{"初回起動からN日後ログインしていないユーザーへの通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
								Notification(pushMessage, time);
							}
							break;

						case 4:
							//時間判定用
							if (firstBootTime > 0) {
								DateTime first = new DateTime(firstBootTime);
								if (first.Hour > pushHour) {
									isSetTimeFinished = true;
								} else if (first.Hour == pushHour && first.Minute > pushMin) {
									isSetTimeFinished = true;
								}
								
								if (isSetTimeFinished) {
									day = day + 1;
								}
								first = new DateTime(firstBootTime);
								soldOutDateTime = first.AddDays(day);
								soldOutDateTime = new DateTime(soldOutDateTime.Year, soldOutDateTime.Month, soldOutDateTime.Day, pushHour, pushMin, 0);
								
								if(soldOutDateTime.Ticks > DateTime.Now.Ticks) {
									time = (int)((soldOutDateTime.Ticks - DateTime.Now.Ticks) / 10000000);
									NetLog.Log.d(new object[]{"初回起動N日後の通知時間:" + soldOutDateTime.Day + "日" + soldOutDateTime.Hour + "時" + soldOutDateTime.Minute + "分"});
									Notification(pushMessage, time);
								}
							}
							break;
						}
					}
				}
			}
            primary_key = 0;
		} else {
			if ( androidNotification != null ) {
				for (int i = 0; i < 20; i++) {
					androidNotification.Call("cancelNotification", i);
				}
			}
		}
#endif
	}

	void OnApplicationQuit() {
	}

	public GameObject GetCurrentSceneMainObjct(GameObject findObj) {
		Component com = findObj.GetComponent("SceneController");

		if(com != null) {
			return findObj;
		}

		foreach(Transform child  in findObj.transform) {
			Component childcom = child.gameObject.GetComponent("SceneController");
			if(childcom != null) {
				return child.gameObject;
			} else {
				return GetCurrentSceneMainObjct(child.gameObject);
			}
		}
		return null;
	}
	
	public void UnloadTitle() {
		Unload(SceneTitle);
		NoahUnity.Noah.Instance.CloseBanner();
	}
	
	private IEnumerator PopAllCoroutine(RamenPacket packet) {
		Transition.Show(null);

		packet.SetValue("key_is_popall", true);

		yield return 0;
		yield return 0;

		PopAll_(packet);

		yield return 0;
		yield return 0;

		Transition.Hide(500);

		yield return null;
	}

	public interface PressBackEventHandler {
		void PressBack();
	}

	public void GetTipsText() {
		StartCoroutine(GetText());
	}

	IEnumerator GetText(){
		NetLog.Log.d(new object[]{"Tips.GetText = ", URLs.TipsURL + SGUtils.GetRamdomURLStr(60)});

		WWW www = new WWW (URLs.TipsURL + SGUtils.GetRamdomURLStr(60));
		yield return www;
		TipsMassage = www.text.Split (new string[] {"\n"}, StringSplitOptions.RemoveEmptyEntries);
		yield return null;
	}

	public void GetTowerTutorial(string iId, OnGotTowerTutorial iOnGotTowerTutorial) {
		OnGotTowerTutorialDelegate = iOnGotTowerTutorial;
		StartCoroutine(GetTowerTutorial(iId));
	}

	private IEnumerator GetTowerTutorial(string iId) {
		NetLog.Log.d(new object[]{"Loader.GetTowerTutorial = ", URLs.TowerTutorialURL + iId + ".txt" + SGUtils.GetRamdomURLStr(60)});
		
		WWW www = new WWW (URLs.TowerTutorialURL + iId + ".txt" + SGUtils.GetRamdomURLStr(60));
		yield return www;
		if (OnGotTowerTutorialDelegate != null) {
			OnGotTowerTutorialDelegate (www.text);
		}
		yield return null;
	}

	public void Notification(string message, int second) {
		int type = 0;

		long pushTime = APIBase.GetEpochMillsAdjustServer() + second * 1000L;
		NetLog.Log.d(new object[]{"Android Pushtime:" + pushTime});

#if UNITY_ANDROID

		androidNotification.Call("sendNotification", message, pushTime, primary_key, type);
		primary_key++;
#endif
	}

	private string GetSHA1(string src) { 
		SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider();	
		byte[] bytes = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(src)); 
		string result = BitConverter.ToString(bytes).Replace("-",""); 
		sha1.Clear();	
		return result; 
	} 

	public void CallCyber() {
		CARWall.setTitle("無料でラーコインをGET！");

		CARWall.setBackButton("戻る");
		CARWall.setButtonGravity(CARWall.GRAVITY_RIGHT);
		CARWall.setBkColor("#f8f8f8");
		

		CARWall.setUserKey(StatusAccessor.Status.MyStatus.RID);


		CARWall.setApiKey("YOUR_API_KEY");
		CARWall.setAppKey("YOUR_APP_KEY");
	
		CARWall.setMediaId("YOUR_MEDIA_ID");
		CARWall.setMediaOwnerId("YOUR_MEDIA_OWNER_ID");
		
		CARWall.setLoadingMsg("Now loading...");


		CARWall.setUrl("http://car.mobadme.jp/spg/spnew/YOUR_MEDIA_OWNER_ID/YOUR_MEDIA_ID/index.php");
		CARWall.setFromId("racoinshop");
		CARWall.execute();
	}
}
