/*
 * Plays scripted tutorial scenarios as an overlay. Play queues each scenario string; it is split
 * on '#' into two-letter commands with ';'-separated KEY:VALUE options, and each command either
 * builds objects under one of two alternating attach stages, sets up a dimmed spotlight background
 * and a tap collision hole, or triggers game-side effects and dialogs. Textures load
 * asynchronously, and startScenario only proceeds once the pending-load counter is zero and no
 * timed wait is pending. Registered ScenarioAnimation components are ticked from Update and
 * advanced by stage taps; emptying that list without a collision hole calls EndScenario, which
 * pulls the next queued scenario, and an empty queue falls back to V2Tutorial.PlayNext or a forced
 * Hide that fires the stored completion callback. All state is static and the queues are created
 * in initialize, so OnShowScene must run before Play is used.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class Scenario : SceneController
{
	private const bool IS_SHOW_DEBUG_COLLISION_HOLE = true;

	/// <summary>
	/// バルーンのデフォルト座標
	/// </summary>
	private static Vector3 BALLOON_DEFAULT_POS = new Vector3(0, 111, 0);

	/// <summary>
	/// キャラクターのデフォルト座標
	/// </summary>
	private static Vector3 CHARACTER_DEFAULT_POS = new Vector3(0f, -281f, 0);

	/// <summary>
	/// メッセージ_Lの初期座標(UILabel右下基準)
	/// </summary>
	private static Vector3 MESSAGE_L_POS = new Vector3(-280, 114, 0f);

	/// <summary>
	/// メッセージ_Lの初期サイズ
	/// </summary>
	private static Vector3 MESSAGE_L_SCALE = new Vector3(34f, 34f, 1f);

	/// <summary>
	/// AttachStageのShow時座標
	/// </summary>
	private static Vector3 ATTACHSTAGE_SHOW_POS = new Vector3(0f, 0f, -10f);

	/// <summary>
	/// AttachStageのHide時座標
	/// </summary>
	private static Vector3 ATTACHSTAGE_HIDE_POS = new Vector3(-100000f, -100000f, -10f);

	/// <summary>
	/// Delay in milliseconds, compared against APIBase.GetEpochMillsAdjustServer, before a failed
	/// texture load is requested again; a failure at time T is retried by Update once the clock
	/// passes T + 5000.
	/// </summary>
	private static long RETRY_INTERVAL = 5000L;

	/// <summary>
	/// Command codes are exactly TYPE_LENGTH characters; addData takes the two characters after the
	/// separator and showOneScenarioData switches on them, so any new command needs a distinct
	/// two-character code.
	/// </summary>
	private const string COMMAND_BALLOON_L = "FL";
	private const string COMMAND_BALLOON_S = "FS";
	private const string COMMAND_CHARACTER = "CH";
	private const string COMMAND_BG = "BG";
	private const string COMMAND_COLLISION = "CL";
	private const string COMMAND_MESSAGE_L = "ML";
	private const string COMMAND_MESSAGE_S = "MS";
	private const string COMMAND_FINGER = "FG";
	private const string COMMAND_STRING = "ST";
	private const string COMMAND_RIBBON = "RB";
	private const string COMMAND_IMAGE = "IM";
	private const string COMMAND_MISSIONDIALOG = "MD";
	private const string COMMAND_MISSIONCLEARDIALOG = "MC";
	private const string COMMAND_LEVELUPDIALOG = "LD";
	private const string COMMAND_WAITONSHOWNSCENE = "WS"; // シーン表示を待つ
	private const string COMMAND_WAIT = "WT";  // 指定時間だけ待つ
	private const string COMMAND_WAITONSHOWNDIALOG = "WD"; // ダイアログ表示を待つ
	private const string COMMAND_WAITONSHOWNDIALOG2 = "W2"; // ダイアログ表示を待つ
	private const string COMMAND_ADDCOIN = "AC";
	private const string COMMAND_DODELIVERY = "DD";
	private const string COMMAND_CLEARRAMENSLOT = "CR";
	private const string COMMAND_PRESENTBOXCOUNT = "PC";
	private const string COMMAND_MISSIONTICKER = "MT";
	private const string COMMAND_SE = "SE"; // SE発音
	private const string COMMAND_Fox = "FX"; // Foxイベントログ送信

	/// <summary>
	/// Option keys are plain Hashtable string keys, matched case-sensitively; a key written without
	/// ':' is stored with a null value, which is enough for flag options tested with isExistOption.
	/// </summary>
	private const string OPTION_ID = "ID";
	private const string OPTION_TYPE = "TYPE";
	private const string OPTION_MESSAGE = "MES";
	private const string OPTION_COLVIEW = "COLVIEW";
	private const string OPTION_COLNEXT = "COLNEXT";
	private const string OPTION_NOANIM = "NOANIM"; // アニメーションしない
	private const string OPTION_WAITMES = "WAITMES"; // 担当メッセージ表示を待たせる
	private const string OPTION_ZOOM = "ZOOM"; // キャラクター　拡大アニメーション

	/// <summary>
	/// X, Y, W, H and ROT are parsed as invariant-culture floats in the overlay's 1280-unit space,
	/// whose edges sit at -640 and +640 in SetBGCircle and SetCollisionHole.
	/// </summary>
	private const string OPTION_X = "X";
	private const string OPTION_Y = "Y";
	private const string OPTION_Z = "Z";
	private const string OPTION_W = "W";
	private const string OPTION_H = "H";
	private const string OPTION_ROT = "ROT";
	private const string OPTION_FADEIN = "FIN";
	private const string OPTION_FADEOUT = "FOUT";
	private const string OPTION_ANC_L = "ANCL"; // Lを指定したら画像の左端が指定座標になる
	private const string OPTION_ANC_R = "ANCR"; // Rを指定したら画像の右端が指定座標になる
	private const string OPTION_WTIME = "WTIME";

	/// <summary>
	/// Grammar as parsed: '#' + two-letter code, then options start immediately after the code,
	/// e.g. '#CHID:3;X:10' gives command CH with ID=3 and X=10. Because option splitting searches
	/// for ';' from index 1, a ';' placed right after the code would become part of the first key.
	/// </summary>
	private const int TYPE_LENGTH = 2;
	private const string COMMAND_SEPALATOR = "#";
	private const string OPTION_SEPALATOR = ";";
	private const string OPTIONTYPE_SEPALATOR = ":";
	private const string COMMAND = "command";

	/// <summary>
	/// Scene objects found by name in initialize; they are static so the static
	/// Play/Hide/ShowNextScenario API can drive them without an instance.
	/// </summary>
	private static GameObject camera;
	private static GameObject stage;
	private static GameObject viewObjects;
	/// <summary>
	/// Two attach stages alternate: ShowNextScenario builds into the stage not currently shown, and
	/// startScenario hides and empties the other, so when one scenario chains into the next the old
	/// one stays on screen while the new one loads.
	/// </summary>
	private static GameObject attachStage0;
	private static GameObject attachStage1;
	private static GameObject currentAttachStage;
	/// <summary>
	/// scenarioStrDatas is the FIFO of raw scripts queued by Play; scenarioDatas holds the parsed
	/// commands of the scenario being built, one Hashtable per command with its code under the
	/// "command" key.
	/// </summary>
	private static List<string> scenarioStrDatas;
	private static List<Hashtable> scenarioDatas;

	/// <summary>
	/// The background is a centre sprite plus four surrounding pieces; SetBGCircle positions and
	/// scales them so the pieces fill the area around the centre rectangle.
	/// </summary>
	private static GameObject bg;
	private static GameObject bg_c;
	private static GameObject bg_l;
	private static GameObject bg_t;
	private static GameObject bg_r;
	private static GameObject bg_b;

	/// <summary>
	/// Five box colliders tile the area around a rectangular hole: the four outer ones cover
	/// everything outside it, collision_c covers the hole itself only when COLNEXT is set, and
	/// collisionRect is an optional visible outline of the hole.
	/// </summary>
	private static UISprite collisionRect;
	private static BoxCollider collision_c;
	private static BoxCollider collision_l;
	private static BoxCollider collision_r;
	private static BoxCollider collision_t;
	private static BoxCollider collision_b;

	/// <summary>
	/// Records of textures still loading or awaiting retry, found again by the holder transform the
	/// texture is placed under.
	/// </summary>
	private static List<LoadingResourceData> loadingResourceDatas;
	private static GameObject indicator;
	private static LoadingResourceData retryTargetData;
	/// <summary>
	/// Count of textures requested while building the current scenario; each successful load
	/// decrements it and startScenario returns early until it is zero. Failed loads are retried and
	/// do not decrement it.
	/// </summary>
	private static int waitLoaindTextureForStartScenario;

	/// <summary>
	/// Live animation components of the current scenario: Update ticks them, stage taps are
	/// forwarded to them, and removing the last one is what normally ends a scenario.
	/// </summary>
	private static List<ScenarioAnimation> scenarioAnimations;
	/// <summary>
	/// Objects created with WAITMES, shifted 10000 units to the right until a message animation
	/// stops.
	/// </summary>
	private static List<GameObject> waitMesObjects;
	/// <summary>
	/// Y of the last FS balloon, reused as the Y of MS messages, so an FS command must come before
	/// its MS in the script.
	/// </summary>
	private static float balloonsY;

	/// <summary>
	/// Option values that getSpecialTagOption swaps for a live value; only a value equal to the
	/// whole tag is replaced.
	/// </summary>
	private static string[] SPECIAL_TAGS = {	"[PRESENTBOXBUTTON_Y]",
	};

	/// <summary>
	/// Hole rectangle (centre X/Y, size W/H) recorded by a CL command and applied later through
	/// initCollisionHole rather than when the command is parsed.
	/// </summary>
	public struct CollisionHoleData
	{
		public float X;
		public float Y;
		public float W;
		public float H;
		public bool isDebugView;
		public bool isColNext;

		public CollisionHoleData(float iX, float iY, float iW, float iH, bool iIsDebugView, bool iIsColNext)
		{
			X = iX;
			Y = iY;
			W = iW;
			H = iH;
			isDebugView = iIsDebugView;
			isColNext = iIsColNext;
		}

		/// <summary>
		/// ShowNextScenario calls this so a scenario without CL does not inherit the previous
		/// scenario's hole; a zero-size hole leaves the outer colliders covering the whole area.
		/// </summary>
		public void Init()
		{
			X = 0f;
			Y = 0f;
			W = 0f;
			H = 0f;
			isDebugView = false;
			isColNext = false;
		}
	}
	private static CollisionHoleData collisionHoleData;
	private static bool isExistBG;
	private static bool isWaitOnShownScene;

	public static Scenario Instance;

	/// <summary>
	/// Set by AddScenarioAnimation and cleared when the list empties, on Hide, or when a mission or
	/// level-up dialog closes; Update and OnClickStage only forward to animations while it is true.
	/// </summary>
	public static bool IsExistAnimation
	{
		get;
		private set;
	}

	/// <summary>
	/// Set by a CL command; while true, removing the last animation does not call EndScenario, so
	/// moving on has to come from elsewhere, such as OnClickCollisionHole.
	/// </summary>
	public static bool IsExistCollisionHole
	{
		get;
		private set;
	}

	/// <summary>
	/// True while a scenario occupies the overlay; ShowNextScenario returns at once while it is
	/// set, which is why EndScenario clears it before asking for the next scenario.
	/// </summary>
	public static bool IsShow
	{
		get;
		private set;
	}

	// Use this for initialization
	void Start ()
	{
		// Only resets flags and lists; the scene lookups and the scenario queues are created
		// separately in initialize, reached through OnShowScene.
		IsShow = false;
		Instance = this;
		IsExistAnimation = false;
		IsExistCollisionHole = false;
		isInitializing = false;
		scenarioAnimations = new List<ScenarioAnimation>();
		waitMesObjects = new List<GameObject>();
		balloonsY = 0f;
		// The loading indicator is shown by ShowNextScenario while a scenario is being built and
		// turned off by startScenario.
		indicator = SGUtils.FindRecursive(gameObject, "Indicator");
		indicator.SetActive(false);

		// シナリオ画面が拡大された際のX座標を算出しておく
		float RATE = 1280f/Screen.height;
		// Horizontal margin, in 1280-high UI units, between a 9:16 area and the real screen width;
		// ANCL/ANCR shift X by it. Example: on 1536x2048 the 9:16 width is 1152 px, the margin is
		// 192 px, and 192 × 1280/2048 gives 120 units; an exactly 9:16 screen gives 0.
		float normalWidth = UnityEngine.Screen.height * (9f/16f);
		float guiOffsetX = (UnityEngine.Screen.width - normalWidth) * 0.5f;
		screenAnchorOffsetX = (guiOffsetX * RATE);

		loadingResourceDatas = new List<LoadingResourceData>();
		// Any dialog's shown event now reaches OnShownDialog, which only acts while a WD/W2 wait
		// is pending.
		BaseDialog.OnShownDialogStatic = OnShownDialog;
	}

	public delegate void OnLoadedTextData(string iTextData);
	public OnLoadedTextData onLoadedTextData { get; private set; }
	public delegate void OnPlayed();
	/// <summary>
	/// Single completion callback: Hide invokes it once and clears it, and a later Play with a
	/// non-null callback replaces a pending one.
	/// </summary>
	private static OnPlayed onPlayed;
	private static float screenAnchorOffsetX;
	/// <summary>
	/// Timed WT wait: waitForStartTime is in milliseconds and is compared in Update with
	/// Environment.TickCount minus waitStartTime.
	/// </summary>
	private static bool isWaitForStart;
	private static float waitForStartTime;
	private static int waitStartTime;
	private static bool isWaitOnShownDialog;
	/// <summary>
	/// True from the start of ShowNextScenario until startScenario runs, so stage taps are ignored
	/// while the scenario is being built.
	/// </summary>
	private static bool isInitializing;
	private static bool isExistZoomAnimation;

	/// <summary>
	/// Every show rebuilds the queues and lookups through initialize, which drops anything queued
	/// earlier and force-hides the overlay.
	/// </summary>
	public override void OnShowScene(RamenPacket packet)
	{
		initialize();
	}

	public override void OnPushScene(RamenPacket packet) { }
	public override void OnHideScene(RamenPacket packet) { ClearStatus(); }
	public override void OnPopScene(RamenPacket packet) {}
	public override void ClearStatus() { }

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	// Update is called once per frame
	void Update ()
	{
		// While a WT wait is running, animations are not ticked; after the delay isWaitForStart is
		// cleared first, because startScenario returns early while it is set, and waitForStartTime
		// is zeroed so that call shows the stage.
		if(isWaitForStart == true)
		{
			if(Environment.TickCount - waitStartTime > waitForStartTime)
			{
				isWaitForStart = false;
				waitForStartTime = 0f;
				startScenario();
			}
		}
		else if(IsExistAnimation == true && waitForStartTime == 0f)
		{
			for(int i = 0, max = scenarioAnimations.Count; i < max; i++)
			{
				ScenarioAnimation scenarioAnimation = scenarioAnimations[i];
				scenarioAnimation.UpdateAnimation();
			}
		}

		// Retries are polled every frame; a record whose due time has passed is requested again
		// with the same callback, so onLoadedTexture handles its success or another failure.
		if(loadingResourceDatas != null && loadingResourceDatas.Count > 0)
		{
			for(int i = 0; i < loadingResourceDatas.Count;i++)
			{
				LoadingResourceData data = loadingResourceDatas[i];
				if(data.needRetry == true && APIBase.GetEpochMillsAdjustServer() > data.nextRetryTime)
				{
					NetLog.Log.d("Scenario.onLoadedTexture...Retry N:",data.retryCount,data.parent,data.parent,data.URL);
					// Clearing needRetry before the request keeps the record from being requested
					// again on the next frame while this load is in flight.
					data.needRetry = false;
					SGUtils.DestoroyChildrenAndLoadTexture(data.parent.gameObject,data.URL,new TextureLoader.OnTextrueLoadedDelegate(onLoadedTexture),false,true);
				}
			}
		}
	}

	public void OnClickStage()
	{
		NetLog.Log.d("Scenario.OnClickStage...IsExistAnimation:",IsExistAnimation," isExistCollisionHole:",IsExistCollisionHole);

		// Taps are dropped while the scenario isn't fully started: a WS wait, a timed wait pending
		// or running, or the scenario still being built.
		if(isWaitOnShownScene || isWaitForStart || waitForStartTime > 0f || isInitializing)
		{
			return;
		}

		if(IsExistAnimation == true)
		{
			// The count is taken once, but an animation's OnClickStage can remove entries from the
			// list, so each index is checked against the current count before use.
			for(int i = 0, max = scenarioAnimations.Count; i < max; i++)
			{
				if(i < scenarioAnimations.Count)
				{
					ScenarioAnimation scenarioAnimation = scenarioAnimations[i];
					scenarioAnimation.OnClickStage();
				}
			}
		}
		else if(IsExistCollisionHole == false)
		{

		}
		// The tap sound plays for every accepted tap, whether or not an animation received it.
		SoundManager.PlaySE("se1");
	}

	/// <summary>
	/// Only asks the tutorial for its next step; this method itself neither ends the current
	/// scenario nor reads the queue.
	/// </summary>
	public void OnClickCollisionHole()
	{
		V2Tutorial.PlayNext();
	}

	/// <summary>
	/// Queues each string in order and hands the callback only to the last; since Play keeps a
	/// pending callback when given null, the callback survives until Hide finally fires it.
	/// </summary>
	public static void PlayWithArray(string[] iScenarioDatas, OnPlayed iOnPlayed = null)
	{
		NetLog.Log.d("Scenario.PlayWithArray...",iScenarioDatas,"IsShow?:",IsShow);
		for(int i = 0; i < iScenarioDatas.Length; i++)
		{
			string data = iScenarioDatas[i];
			OnPlayed onPlayed = null;
			if(i == iScenarioDatas.Length-1)
			{
				onPlayed = iOnPlayed;
			}
			Play(data,onPlayed);
		}
	}

	public static void Play(string iScenarioData,OnPlayed iOnPlayed = null)
	{
		NetLog.Log.d("Scenario.Play...",iScenarioData,"IsShow?:",IsShow);
		// A null callback leaves any pending one in place rather than clearing it.
		if(iOnPlayed != null)
		{
			onPlayed = iOnPlayed;
		}
		// A literal backslash followed by 'n' in script text becomes a real line break.
		iScenarioData = iScenarioData.Replace("\\n", "\n");

		scenarioStrDatas.Add(iScenarioData);
		// When nothing is showing, both stages are moved off-screen so leftover objects don't
		// appear while the new scenario loads.
		if(IsShow == false)
		{
			hideAttachStage(attachStage0);
			hideAttachStage(attachStage1);
		}
		// If a scenario is already showing, this returns at once and the string waits in the queue
		// until EndScenario.
		ShowNextScenario();
	}

	/// <summary>
	/// Only activates camera and stage; the IsShow flag it sets is what makes later
	/// ShowNextScenario calls wait.
	/// </summary>
	private static void Show()
	{
		NetLog.Log.d("Scenario.Show IsShow:",IsShow);

		if(IsShow == false)
		{
			IsShow = true;
			camera.SetActive(true);
			stage.SetActive(true);
		}
	}

	/// <summary>
	/// iIsForth runs the teardown even when IsShow is already false, as initialize, the close
	/// button and an empty queue require.
	/// </summary>
	public static void Hide(bool iIsForth = false)
	{
		NetLog.Log.d("Scenario.Hide IsShow:",IsShow," iIsForth:",iIsForth);
		if(IsShow == true || iIsForth == true)
		{
			IsShow = false;
			camera.SetActive(false);
			IsExistAnimation = false;
			hideAttachStage(attachStage0);
			hideAttachStage(attachStage1);
			stage.SetActive(false);
			setBGType(0);
			SetBGCircle(0f,0f,0f,0f);
			// All zeros here gives top and bottom colliders of 1280x640 each covering the whole
			// area, while the side colliders collapse to zero height.
			SetCollisionHole(0f,0f,0f,0f);
			// Removal is forced so that removing the last animation does not chain into
			// EndScenario and the next queued scenario.
			RemoveAllScenarioAnimation(true);
			SGUtils.DestroyChildren(currentAttachStage);

			if(onPlayed != null)
			{
				// The callback is copied and the field cleared before the call, so a callback that
				// queues more scenarios with a new callback doesn't have that one wiped
				// afterwards.
				OnPlayed tmp = onPlayed.Clone() as OnPlayed;
				onPlayed = null;
				tmp();
			}
		}
	}

	public static void ShowNextScenario()
	{
		NetLog.Log.d("Scenario.ShowNextScenario IsShow:",IsShow,scenarioStrDatas.Count);
		if(IsShow == true)
		{
			return;
		}
		if(scenarioStrDatas.Count > 0)
		{
			Show();
			IsExistCollisionHole = false;
			// Flip to the other stage and move it off-screen; the previous scenario's stage stays
			// where it was until startScenario hides and empties it.
			currentAttachStage = (currentAttachStage == attachStage0) ? attachStage1 : attachStage0;
			hideAttachStage(currentAttachStage);
			indicator.SetActive(true);
			string scenarioData = scenarioStrDatas[0];
			scenarioStrDatas.RemoveAt(0);
			// Every per-scenario flag is reset before parsing, because the new script's commands
			// set them again as they are applied.
			SetCollisionHole(0,0,0,0);
			isExistBG = false;
			isWaitOnShownScene = false;
			collisionHoleData.Init();
			waitForStartTime = 0f;
			isWaitForStart = false;
			isWaitOnShownDialog = false;
			viewObjects.SetActive(true);
			isInitializing = true;
			isExistZoomAnimation = false;
			analyzeScenarioData(scenarioData);
			// The counter is reset after parsing but before any command runs; showOneScenarioData
			// then adds one for each FL, FS, IM and CH that has an ID.
			waitLoaindTextureForStartScenario = 0;

			// Commands are applied in script order, and the index also sets Z: an image at index 3
			// gets Z -3, a message at index 3 gets -23.
			for(int i = 0; i < scenarioDatas.Count; i++)
			{
				Hashtable oneScenarioData = scenarioDatas[i];
				showOneScenarioData(oneScenarioData,i);
			}
			// Starts immediately when nothing is loading; otherwise the last successful texture
			// load, StartScenarioForWait, OnShownDialog or Update calls startScenario later.
			startScenario();
		}
		else
		{
			// With an empty queue the tutorial is asked for its next step, and only when it
			// returns false is the overlay force-hidden.
			if(V2Tutorial.PlayNext() == false)
			{
				Hide(true);
			}
		}
	}

	/// <summary>
	/// Clears IsShow without hiding anything, so the next scenario can be built while the current
	/// one is still on screen; iIsForth skips the chaining.
	/// </summary>
	public static void EndScenario(bool iIsForth = false)
	{
		NetLog.Log.d("Scenario.EndScenario");
		IsShow = false;
		if(iIsForth == false)
		{
			ShowNextScenario();
		}
	}

	/// <summary>
	/// Releases a WS wait: restores the view objects that command hid and tries to start the
	/// scenario.
	/// </summary>
	public static void StartScenarioForWait()
	{
		if(isWaitOnShownScene == true)
		{
			NetLog.Log.d("Scenario.StartScenarioForWait!!!");
			isWaitOnShownScene = false;
			viewObjects.SetActive(true);
			startScenario();
		}
	}

	/// <summary>
	/// Releases a WD/W2 wait the same way when any dialog reports that it has been shown.
	/// </summary>
	public static void OnShownDialog()
	{
		if(isWaitOnShownDialog == true)
		{
			NetLog.Log.d("Scenario.OnShownDialog!!!");
			isWaitOnShownDialog = false;
			viewObjects.SetActive(true);
			startScenario();
		}
	}

	/// <summary>
	/// Creates fresh queues, finds the named children once, and leaves everything hidden.
	/// </summary>
	private void initialize()
	{
		IsShow = false;
		scenarioDatas = new List<Hashtable>();
		scenarioStrDatas = new List<string>();

		stage = SGUtils.FindRecursive(gameObject, "Stage");
		camera = SGUtils.FindRecursive(gameObject, "Camera");
		viewObjects = SGUtils.FindRecursive(gameObject, "ViewObjects");
		attachStage0 = SGUtils.FindRecursive(gameObject, "AttachStage0");
		attachStage1 = SGUtils.FindRecursive(gameObject, "AttachStage1");
		currentAttachStage = attachStage0;
		// The background root happens to be found by the same name as the BG command code.
		bg = SGUtils.FindRecursive(gameObject, COMMAND_BG);
		bg_c = SGUtils.FindRecursive(gameObject, "BG_C");
		bg_l = SGUtils.FindRecursive(gameObject, "BG_L");
		bg_t = SGUtils.FindRecursive(gameObject, "BG_T");
		bg_r = SGUtils.FindRecursive(gameObject, "BG_R");
		bg_b = SGUtils.FindRecursive(gameObject, "BG_B");
		collision_c = SGUtils.FindRecursive(gameObject,"Collision_C").GetComponent<BoxCollider>();
		collision_l = SGUtils.FindRecursive(gameObject,"Collision_L").GetComponent<BoxCollider>();
		collision_r = SGUtils.FindRecursive(gameObject,"Collision_R").GetComponent<BoxCollider>();
		collision_t = SGUtils.FindRecursive(gameObject,"Collision_T").GetComponent<BoxCollider>();
		collision_b = SGUtils.FindRecursive(gameObject,"Collision_B").GetComponent<BoxCollider>();
		collisionRect = SGUtils.FindRecursive(gameObject,"CollisionRect").GetComponent<UISprite>();
		collisionRect.gameObject.SetActive(false);
		bg.SetActive(false);
		Hide(true);	// 最初はStoryも別画面で起動しないと、予め読み込まれていたアニメーションなどのスクリプトが動作してしまう
	}

	/// <summary>
	/// Player tags are replaced across the whole raw script before it is split into commands.
	/// </summary>
	private static void analyzeScenarioData(string iScenarioData)
	{
		scenarioDatas.Clear();
		iScenarioData = translateSpecialTag(iScenarioData);
		extractScenarioData(iScenarioData);
	}

	/// <summary>
	/// Example: '#BGTYPE:1#CLX:0' finds the next '#' at index 9 (the search starts at 1 so the
	/// current command's own '#' is skipped), adds '#BGTYPE:1' and recurses on '#CLX:0', which has
	/// no further '#' and is added whole.
	/// </summary>
	private static void extractScenarioData(string iScenarioData)
	{
		int index = iScenarioData.IndexOf(COMMAND_SEPALATOR,1);

		if(index != -1)
		{
			addData(iScenarioData.Substring(0,index));
			extractScenarioData(iScenarioData.Substring(index));
		}
		else
		{
			if(iScenarioData.Length > 0)
			{
				addData(iScenarioData);
			}
		}
	}

	/// <summary>
	/// Characters 1 and 2 are the command code and everything from index 3 is the option list; the
	/// character at index 0 is skipped whatever it is, so each command needs at least three
	/// characters.
	/// </summary>
	private static void addData(string iOneScenarioData)
	{
		Hashtable commandData = new Hashtable();
		commandData[COMMAND] = iOneScenarioData.Substring(1,TYPE_LENGTH);
		if(iOneScenarioData.Length > TYPE_LENGTH + 1)
		{
			extractOptionData(iOneScenarioData.Substring(TYPE_LENGTH + 1),commandData);
		}
		scenarioDatas.Add(commandData);
	}

	/// <summary>
	/// Example: 'ID:3;X:10' finds ';' at 4, adds 'ID:3' and recurses on 'X:10', which is added
	/// whole; the ';' itself is dropped by the +1.
	/// </summary>
	private static void extractOptionData(string iOptionData,Hashtable iData)
	{
		int index = iOptionData.IndexOf(OPTION_SEPALATOR,1);

		if(index != -1)
		{
			addOptionData(iOptionData.Substring(0,index),iData);
			extractOptionData(iOptionData.Substring(index+1),iData);
		}
		else
		{
			if(iOptionData.Length > 0)
			{
				addOptionData(iOptionData,iData);
			}
		}
	}

	/// <summary>
	/// Splits on the first ':' only, so a value may contain ':' ('MES:a:b' stores 'a:b'); a
	/// repeated key keeps the last value, and a bare key such as 'FIN' is stored with null and
	/// works only as a flag.
	/// </summary>
	private static void addOptionData(string iOneOptionData,Hashtable iData)
	{
		int index = iOneOptionData.IndexOf(OPTIONTYPE_SEPALATOR);
		if(index != -1)
		{
			string key = iOneOptionData.Substring(0, index);
			string data = iOneOptionData.Substring(index + 1);
			iData[key] = data;
		}
		else
		{
			iData[iOneOptionData] = null;
		}
	}

	/// <summary>
	/// Every option present is read here for every command, so a non-numeric X, Y, W, H, ROT or
	/// TYPE makes Parse throw even for commands that ignore it; absent options default to 0 or an
	/// empty string.
	/// </summary>
	private static void showOneScenarioData(Hashtable iOneScenarioData,int iIndex)
	{
		string command = getStringOption(iOneScenarioData,COMMAND);
		NetLog.Log.d("Scenario.showOneScenarioData...",iOneScenarioData,command);
		float x = getFloatOption(iOneScenarioData,OPTION_X);
		float y = getFloatOption(iOneScenarioData,OPTION_Y);
		float w = getFloatOption(iOneScenarioData,OPTION_W);
		float h = getFloatOption(iOneScenarioData,OPTION_H);
		float rot = getFloatOption(iOneScenarioData,OPTION_ROT);
		int type = getIntOption(iOneScenarioData,OPTION_TYPE);
		string id = getStringOption(iOneScenarioData,OPTION_ID);
		string mes = getStringOption(iOneScenarioData,OPTION_MESSAGE);
		bool isFadeIn = isExistOption(iOneScenarioData,OPTION_FADEIN);
		bool isFadeOut = isExistOption(iOneScenarioData,OPTION_FADEOUT);
		bool isAncL = isExistOption(iOneScenarioData,OPTION_ANC_L);
		bool isAncR = isExistOption(iOneScenarioData,OPTION_ANC_R);
		bool isNoAnim = isExistOption(iOneScenarioData,OPTION_NOANIM);
		bool isWaitMes = isExistOption(iOneScenarioData,OPTION_WAITMES);
		bool isZoom = isExistOption(iOneScenarioData,OPTION_ZOOM);

		// Setting tags inside the message are resolved here; mes is empty when MES is absent.
		mes = TranslateSetting(mes);

		// ANCL wins when both are given. With a 120-unit offset, ANCL with X:-200 places the
		// object at -320 and ANCR at -80.
		if(isAncL == true || isAncR == true)
		{
			if(isAncL == true)
			{
				x -= screenAnchorOffsetX;
			}
			else if(isAncR == true)
			{
				x += screenAnchorOffsetX;
			}
		}

		switch(command)
		{
			// Any BG command keeps the background active past startScenario; TYPE 1 or 2 selects a
			// hole sprite, other values the default one.
			case COMMAND_BG:
				isExistBG = true;
				bg.SetActive(true);
				setBGType(type);
				SetBGCircle(0f,0f,0f,0f);
				// With animation, the spotlight starts at zero size at X/Y and the spotlight
				// animation is given W and H as localScaleX/localScaleY; NOANIM sets the final
				// size at once.
				if(type > 0)
				{
					if(isNoAnim == false)
					{
						SetBGCircle(x,y,0f,0f);
						ScenarioAnimationSpotlight spotlight = AddScenarioAnimation<ScenarioAnimationSpotlight>(bg_c);
						object[] objects = {"localScaleX",w,
											"localScaleY",h,
											};
						spotlight.Initialize(bg_c,isWaitMes,objects);
					}
					else
					{
						SetBGCircle(x,y,w,h);
					}
				}
				// FIN or FOUT adds a fade on the centre sprite; the last argument is true only
				// when FIN is present, so FOUT alone passes false.
				if(isFadeIn == true || isFadeOut == true)
				{
					if(isNoAnim == false)
					{
						ScenarioAnimationBGFade bgAnim = AddScenarioAnimation<ScenarioAnimationBGFade>(bg_c) as ScenarioAnimationBGFade;
						bgAnim.Initialize(bg_c.GetComponent<UISprite>(),isWaitMes,null,isFadeIn);
					}
				}
				break;
			// All-zero coordinates become a 1280x1280 hole at the origin, which leaves every outer
			// collider with zero size; the hole is only stored here and applied later by
			// initCollisionHole.
			case COMMAND_COLLISION:
				IsExistCollisionHole = true;
				if(x == 0f && y == 0f && w == 0f && h == 0f)
				{
					w = 1280f;
					h = 1280f;
				}
				bool isColView = ((isExistOption(iOneScenarioData,OPTION_COLVIEW) == true) ? true : false);
				bool isColNext = isExistOption(iOneScenarioData,OPTION_COLNEXT);
				collisionHoleData = new CollisionHoleData(x,y,w,h,isColView,isColNext);
				break;
			// Each image command creates an empty holder under the current stage, counts one
			// pending texture, records the load for retry and starts it; the texture arrives as a
			// child of the holder, which is how onLoadedTexture finds the record.
			case COMMAND_BALLOON_L:
				if(isExistOption(iOneScenarioData,OPTION_ID) == true)
				{
					GameObject balloonL = addEmptyGameObject(iIndex);
					balloonL.transform.localPosition = new Vector3(BALLOON_DEFAULT_POS.x,BALLOON_DEFAULT_POS.y,(-iIndex));
					waitLoaindTextureForStartScenario++;
					string urlL = URLs.GetScenarioBalloonURL(id);
					// ZOOM makes onLoadedTexture attach a balloon animation to the loaded object.
					loadingResourceDatas.Add(new LoadingResourceData(urlL,balloonL.transform,isZoom));
					SGUtils.DestoroyChildrenAndLoadTexture(balloonL,urlL,new TextureLoader.OnTextrueLoadedDelegate(onLoadedTexture),false);
				}
				break;
			case COMMAND_BALLOON_S:
				if(isExistOption(iOneScenarioData,OPTION_ID) == true)
				{
					GameObject s = addEmptyGameObject(iIndex);
					// Small balloons are centred at X 0 and the given Y, and that Y is remembered
					// for later MS messages.
					s.transform.localPosition = new Vector3(0,y,(-iIndex));
					balloonsY = y;
					waitLoaindTextureForStartScenario++;
					string urlS = URLs.GetScenarioBalloonSURL(id);
					loadingResourceDatas.Add(new LoadingResourceData(urlS,s.transform,isZoom));
					SGUtils.DestoroyChildrenAndLoadTexture(s,urlS,new TextureLoader.OnTextrueLoadedDelegate(onLoadedTexture),false);
				}
				break;
			// Images never get the balloon animation; with WAITMES the holder is parked off to the
			// right until a message animation stops.
			case COMMAND_IMAGE:
				if(isExistOption(iOneScenarioData,OPTION_ID) == true)
				{
					string urlI = URLs.GetScenarioImagesURL(id);
					GameObject i = addEmptyGameObject(iIndex);
					i.transform.localPosition = new Vector3(x,y,(-iIndex));
					waitLoaindTextureForStartScenario++;
					loadingResourceDatas.Add(new LoadingResourceData(urlI,i.transform,false));
					SGUtils.DestoroyChildrenAndLoadTexture(i,urlI,new TextureLoader.OnTextrueLoadedDelegate(onLoadedTexture),false);
					if(isWaitMes == true)
					{
						addWaitMesObject(i);
					}
				}
				break;
			// ML uses MESSAGE_L_POS and MS uses the last FS Y, so X/Y options are ignored; Z is
			// -index-20, e.g. index 2 gives -22.
			case COMMAND_MESSAGE_L:
			case COMMAND_MESSAGE_S:
				if(isExistOption(iOneScenarioData,OPTION_MESSAGE) == true)
				{
					string res = (command == COMMAND_MESSAGE_L) ? "ScenarioMessageL" : "ScenarioMessageS";
					GameObject o = Instantiate(Resources.Load(res)) as GameObject;
					x = (command == COMMAND_MESSAGE_L) ? MESSAGE_L_POS.x : 0f;
					y = (command == COMMAND_MESSAGE_L) ? MESSAGE_L_POS.y : balloonsY;

					UILabel l = o.GetComponentInChildren<UILabel>();
					UISprite nextL = SGUtils.FindRecursive<UISprite>(o.gameObject,"Next");
					o.transform.parent = currentAttachStage.transform;
					o.transform.localPosition = new Vector3(x, y, -iIndex-20f);
					o.transform.localScale = Vector3.one;

					// The animation starts from an empty label and is told whether a collision
					// hole exists among the commands applied so far, so a CL placed after the
					// message in the script is not seen here.
					if(isNoAnim == false)
					{
						l.text = string.Empty;
						ScenarioAnimationMessage message = AddScenarioAnimation<ScenarioAnimationMessage>(o) as ScenarioAnimationMessage;
						message.Initialize(l,mes,nextL,(IsExistCollisionHole == false),isExistZoomAnimation);
					}
					else
					{
						l.text = mes;
					}
				}
				break;
			case COMMAND_CHARACTER:
				if(isExistOption(iOneScenarioData,OPTION_ID) == true)
				{
					GameObject c = addEmptyGameObject(iIndex);
					c.transform.localPosition = new Vector3(CHARACTER_DEFAULT_POS.x,
															CHARACTER_DEFAULT_POS.y
															,(-iIndex));
					waitLoaindTextureForStartScenario++;
					string urlC = URLs.GetScenarioCharacterURL(getStringOption(iOneScenarioData,OPTION_ID));
					loadingResourceDatas.Add(new LoadingResourceData(urlC,c.transform,isZoom));
					SGUtils.DestoroyChildrenAndLoadTexture(c,urlC,new TextureLoader.OnTextrueLoadedDelegate(onLoadedTexture),false);
				}
				break;
			// TYPE 0, 1 or 2 enables exactly one of the three finger children and any other TYPE
			// leaves all three off; for TYPE 0 the sprite name depends on ROT being at most 180,
			// and the whole finger is then rotated about Z by ROT.
			case COMMAND_FINGER:
				GameObject finger = Instantiate(Resources.Load("ScenarioFinger")) as GameObject;
				finger.transform.parent = currentAttachStage.transform;
				finger.transform.localScale = new Vector3(1f, 1f, 1f);
				GameObject fingerL = SGUtils.FindRecursive(finger,"Finger0");
				GameObject fingerR = SGUtils.FindRecursive(finger,"Finger1");
				GameObject fingerU = SGUtils.FindRecursive(finger,"Finger2");
				finger.SetActive(true);
				fingerL.SetActive((type == 0) ? true : false);
				fingerR.SetActive((type == 1) ? true : false);
				fingerU.SetActive((type == 2) ? true : false);
				if(type == 0)
				{
					if(rot <= 180f)	fingerL.GetComponent<UISprite>().spriteName = "si_yarrow0";
					else			fingerL.GetComponent<UISprite>().spriteName = "si_yarrow1";
				}
				Vector3 tmp = finger.transform.localRotation.eulerAngles;
				finger.transform.localPosition = new Vector3(x, y, -iIndex-10f);
				tmp.z = rot;
				finger.transform.localRotation = Quaternion.Euler(tmp);
				if(isWaitMes == true)
				{
					addWaitMesObject(finger);
				}
				break;
			// A W or H of 0 falls back to 34 from MESSAGE_L_SCALE; the label is sized through its
			// transform scale.
			case COMMAND_STRING:
				if(isExistOption(iOneScenarioData,OPTION_MESSAGE) == true)
				{
					if(w == 0f)
					{
						w = MESSAGE_L_SCALE.x;
					}
					if(h == 0f)
					{
						h = MESSAGE_L_SCALE.y;
					}
					GameObject text = Instantiate(Resources.Load("ScenarioString")) as GameObject;
					UILabel label = text.GetComponent<UILabel>();
					text.transform.parent = currentAttachStage.transform;
					text.transform.localPosition = new Vector3(x, y, -iIndex - 20f);
					text.transform.localScale = new Vector3(w,h,1f);
					label.text = mes;
					if(isWaitMes == true)
					{
						addWaitMesObject(text);
					}
				}
				break;
			// The ribbon prefab comes from DialogManager and is placed at a fixed position (0,
			// 640) with Z -200.
			case COMMAND_RIBBON:
				GameObject ribbon = Instantiate(DialogManager.Instance.ribbon) as GameObject;
				if(ribbon != null)
				{
					SoundManager.PlaySE("se9");
					ribbon.transform.parent = currentAttachStage.transform;
					ribbon.transform.localScale = Vector3.one;
					ribbon.transform.localPosition = new Vector3(0f,640f,-200f);
					if(isWaitMes == true)
					{
						addWaitMesObject(ribbon);
					}
				}
				break;
			// Dialog commands end the scenario when the dialog closes, through
			// onHiddenMissionDialog or onHiddenLevelupDialog, not through animation removal.
			case COMMAND_MISSIONDIALOG:
				DialogMissionDetail.Show(id,onHiddenMissionDialog);
				break;
			case COMMAND_MISSIONCLEARDIALOG:
				DialogMissionClear.Show(id,onHiddenMissionDialog);
				SoundManager.PlaySE("se7");
				break;
			// Builds fixed item lists for the level-up dialog and uses MES as its text.
			case COMMAND_LEVELUPDIALOG:
				SoundManager.PlaySE("se7");
				List<DialogLevelUp.ITEM_LEVELUP> levelupItems = new List<DialogLevelUp.ITEM_LEVELUP>();
				List<DialogLevelUp.ITEM_LEVELUP> rareItems = new List<DialogLevelUp.ITEM_LEVELUP>();
				List<DialogLevelUp.ITEM_LEVELUP> slotItems = new List<DialogLevelUp.ITEM_LEVELUP>();
				ItemTopping itemTopping = StatusAccessor.Status.Master.GetItem<ItemTopping>("4","44172");
				if(itemTopping != null)
				{
					levelupItems.Add(new DialogLevelUp.ITEM_LEVELUP(itemTopping.ItemName,itemTopping.IconURL,-1));
				}
				slotItems.Add(new DialogLevelUp.ITEM_LEVELUP("ラーメンスロット+1",URLs.GetLevelUpIconURL(1),-1));
				DialogLevelUp.Show(mes,levelupItems,rareItems,slotItems,onHiddenLevelupDialog);
				break;
			// WS hides the view objects and sets a flag that makes onLoadedTexture skip starting
			// after the last load and makes OnClickStage ignore taps; StartScenarioForWait clears
			// it.
			case COMMAND_WAITONSHOWNSCENE:	// シーン表示を待つ
				isWaitOnShownScene = true;
				viewObjects.SetActive(false);
				break;
			// WTIME is in seconds and stored as milliseconds, e.g. WTIME:1.5 gives 1500, which
			// startScenario turns into a timer that Update checks.
			case COMMAND_WAIT:	// 指定時間待つ
				waitForStartTime = getFloatOption(iOneScenarioData,OPTION_WTIME) * 1000f;
				break;
			// WD hides the view objects until OnShownDialog restores them and calls startScenario;
			// startScenario itself does not read this flag.
			case COMMAND_WAITONSHOWNDIALOG:	// ダイアログ表示を待つ
				isWaitOnShownDialog = true;
				viewObjects.SetActive(false);
				break;
			// Unlike WD, this only waits when no dialog is currently shown.
			case COMMAND_WAITONSHOWNDIALOG2:	// ダイアログ表示を待つ２
				if(DialogManager.Instance.IsShow == false)
				{
					isWaitOnShownDialog = true;
					viewObjects.SetActive(false);
				}
				break;
			// TYPE is the coin amount; zero or negative values change nothing.
			case COMMAND_ADDCOIN:
				if(type > 0)
				{
					StatusAccessor.Status.MyStatus.Coin += type;
				}
				break;
			case COMMAND_DODELIVERY:
				NetLog.Log.d("Scenario.showOneScenarioData COMMAND_DODELIVERY");
				GameObject main = Loader.Instance.Main;
				main.GetComponent<Main>().map.manager.DoDelivery();
				break;
			case COMMAND_CLEARRAMENSLOT:
				StatusAccessor.Status.MyStatus.RamenSlot.SetRamenAt(1, null);
				break;
			// TYPE is the present-box count; it is written to the player status and the
			// notification code, then badges are refreshed.
			case COMMAND_PRESENTBOXCOUNT:
				StatusAccessor.Status.MyStatus.PresentBoxCount = type;
				APIOperationGetNotification.SetPresentBoxCountForV2Tutorial(type);
				MainUI.UpdateBadges();
				break;
			case COMMAND_MISSIONTICKER:
				V2Tutorial.MissionTickerItemClientMission = StatusAccessor.Status.Master.ClientMissionList.GetMission(id);
				Loader.Instance.MainUI.GetComponent<MainUI>().mission.GetComponent<MissionTicker>().UpdateLabel();
				break;
			// ID:3 plays "se3"; an empty ID plays nothing.
			case COMMAND_SE:
				if(id != string.Empty)
					SoundManager.PlaySE("se" + id);
				break;
			case COMMAND_Fox:
				if(id != string.Empty)
				{
					FoxUtils.CallLtv(1863, id);
				}
				break;
		}
	}

	/// <summary>
	/// 文章をオプション置換
	/// 例えば[setting]bonus_buy_coin_item1-5EA[-setting]
	/// </summary>
	/// <returns>The setting.</returns>
	public static string TranslateSetting(string iData)
	{
		// Each pass replaces every occurrence of the first tag found: 'a[setting]k[-setting]b'
		// becomes 'a' + GetSetting("k") + 'b', and the loop returns once no '[setting]' remains.
		while(true)
		{
			int startIndex = iData.IndexOf("[setting]");

			if (startIndex == -1)
				return iData;	// tagが見つからなかった

			// タグの中身を切り出す
			int tmpStartIndex = startIndex + "[setting]".Length;
			int endIndex = iData.IndexOf("[-setting]");
			string tag = iData.Substring(tmpStartIndex, endIndex - tmpStartIndex);

			string setting = V2Tutorial.GetSetting(tag);
			iData = iData.Replace("[setting]" + tag + "[-setting]", setting);
		}
	}

	/// <summary>
	/// Closing the dialog ends the scenario directly and chains to the next queued one.
	/// </summary>
	private static void onHiddenMissionDialog(Component aSender,Hashtable aData)
	{
		NetLog.Log.d("Scenario.onHiddenMissionDialog");
		IsExistAnimation = false;
		EndScenario(false);
	}

	private static void onHiddenLevelupDialog(Component aSender,Hashtable aData)
	{
		NetLog.Log.d("Scenario.onHiddenLevelupDialog");
		IsExistAnimation = false;
		EndScenario(false);
	}

	/// <summary>
	/// Picks the component by the type's name; only these five names create one.
	/// </summary>
	public static T AddScenarioAnimation<T>(GameObject iTarget) where T : ScenarioAnimation
	{
		T animation = null;
		// The flag is set as soon as an animation is registered, so Update already ticks it while
		// the scenario is still loading.
		IsExistAnimation = true;
		switch(typeof(T).Name)
		{
			case "ScenarioAnimationMessage":
				animation = iTarget.AddComponent<ScenarioAnimationMessage>() as T;
				break;
			case "ScenarioAnimationTween":
				animation = iTarget.AddComponent<ScenarioAnimationTween>() as T;
				break;
			case "ScenarioAnimationSpotlight":
				animation = iTarget.AddComponent<ScenarioAnimationSpotlight>() as T;
				break;
			case "ScenarioAnimationBGFade":
				animation = iTarget.AddComponent<ScenarioAnimationBGFade>() as T;
				break;
			case "ScenarioAnimationBalloon":
				animation = iTarget.AddComponent<ScenarioAnimationBalloon>() as T;
				break;
		}
		scenarioAnimations.Add(animation);
		NetLog.Log.d("Scenario.AddScenarioAnimation...(",scenarioAnimations.Count+") "+typeof(T).Name);
		return animation;
	}

	/// <summary>
	/// Removes only the first matching entry; an animation not in the list is ignored.
	/// </summary>
	public static void RemoveScenarioAnimation(ScenarioAnimation iScenarioAnimation)
	{
		NetLog.Log.d("Scenario.RemoveScenarioAnimation...",scenarioAnimations.Count);
		int max = scenarioAnimations.Count;
		for(int i = 0; i < max; i++)
		{
			if(scenarioAnimations[i] == iScenarioAnimation)
			{
				// 指定のアニメーションを削除する
				RemoveScenarioAnimationByIndex(i);
				break;
			}
		}
	}

	/// <summary>
	/// An out-of-range index is ignored. Otherwise the component is finalized and destroyed, and
	/// the stored hole is reapplied after every removal while one exists; when this removal empties
	/// the list the scenario ends unless a hole is present, and iIsForth is passed on so forced
	/// removal does not chain to the next scenario.
	/// </summary>
	public static void RemoveScenarioAnimationByIndex(int iIndex,bool iIsForth = false)
	{
		NetLog.Log.d("Scenario.RemoveScenarioAnimation...removed:",iIndex);
		int nowCount = scenarioAnimations.Count;
		if(iIndex >= nowCount)
		{
			return;
		}
		ScenarioAnimation animation = scenarioAnimations[iIndex];
		animation.FinalizeTween();
		UnityEngine.Object.Destroy(animation);
		scenarioAnimations.RemoveAt(iIndex);
		if(IsExistCollisionHole == true)
		{
			initCollisionHole();
		}
		if(nowCount > 0 && scenarioAnimations.Count == 0)
		{
			IsExistAnimation = false;
			if(IsExistCollisionHole == false)
			{
				EndScenario(iIsForth);
			}
		}
	}

	/// <summary>
	/// Removes from the end so the remaining indexes stay valid; only the final removal can reach
	/// EndScenario.
	/// </summary>
	public static void RemoveAllScenarioAnimation(bool iIsForth = false)
	{
		int max = scenarioAnimations.Count;
		for(int i = max-1; i >= 0; i--)
		{
			RemoveScenarioAnimationByIndex(i,iIsForth);
		}
	}

	/// <summary>
	/// When a message animation stops, the hole is applied and WAITMES objects move back into view;
	/// then every animation marked IsWaitMes is released and started, whichever animation stopped.
	/// </summary>
	public static void StopScenarioAnimation(ScenarioAnimation iScenarioAnimation)
	{
		NetLog.Log.d("Scenario.StopScenarioAnimation...",scenarioAnimations.Count);
		int max = scenarioAnimations.Count;
		for(int i = 0; i < max; i++)
		{
			if(scenarioAnimations[i] == iScenarioAnimation && scenarioAnimations[i] is ScenarioAnimationMessage)
			{
				// メッセージだったら、初期位置に戻してタップで待っている表示物を表示させる
				initCollisionHole();
				showWaitMesObjects();
				break;
			}
		}
		if(scenarioAnimations.Count > 0)
		{
			for(int i = 0; i < scenarioAnimations.Count; i++)
			{
				if(scenarioAnimations[i].IsWaitMes == true)
				{
					scenarioAnimations[i].IsWaitMes = false;
					scenarioAnimations[i].StartAnimation();
				}
			}
		}
	}

	/// <summary>
	/// Parks the object 10000 units to the right; showWaitMesObjects subtracts the same amount, so
	/// position changes made in between are kept.
	/// </summary>
	private static void addWaitMesObject(GameObject iGameObject)
	{
		waitMesObjects.Add(iGameObject);
		iGameObject.transform.localPosition += new Vector3(10000f,0f,0f);
	}

	private static void showWaitMesObjects()
	{
		for(int i = 0; i < waitMesObjects.Count; i++)
		{
			// Destroyed Unity objects compare equal to null, so they are skipped.
			if(waitMesObjects[i] != null)
			{
				waitMesObjects[i].transform.localPosition += new Vector3(-10000f,0f,0f);
			}
		}
		// Cleared after one reveal so no object is shifted twice.
		waitMesObjects.Clear();
	}

	private static void startScenario()
	{
		// Returns while textures are pending or a timed wait is running; the last texture load or
		// Update calls it again.
		if(waitLoaindTextureForStartScenario > 0 || isWaitForStart == true)
		{
			return;
		}
		NetLog.Log.d("***** Scenario.startScenario *****");
		isInitializing = false;
		GameObject hideObject = (currentAttachStage == attachStage0) ? attachStage1 : attachStage0;
		hideAttachStage(hideObject);
		// The first call with a WT time only hides the other stage and starts the timer; after the
		// delay Update calls again and this time the stage is shown.
		if(waitForStartTime > 0f && isWaitForStart == false)
		{
			isWaitForStart = true;
			waitStartTime = Environment.TickCount;
			return;
		}
		else
		{
			showAttachStage(currentAttachStage);
			indicator.SetActive(false);
			if(isExistBG == false)
			{
				bg.SetActive(false);
			}
			// With no animations the hole is applied at once; otherwise it waits for a message to
			// stop or an animation to be removed.
			if(scenarioAnimations.Count > 0)
			{
				for(int i = 0; i < scenarioAnimations.Count; i++)
				{
					scenarioAnimations[i].StartAnimation();
				}
			}
			else
			{
				initCollisionHole();
			}
		}
		// Reached only after the stage is shown; the timed-wait branch returns before this, and
		// the old stage is emptied on the later call.
		SGUtils.DestroyChildren(hideObject);
	}

	private static void initCollisionHole()
	{
		NetLog.Log.d("Scenario.initCollisionHole collisionHoleData:",collisionHoleData);
		SetCollisionHole(collisionHoleData.X,
						 collisionHoleData.Y,
						 collisionHoleData.W,
						 collisionHoleData.H,
						 collisionHoleData.isDebugView,
						 collisionHoleData.isColNext);
	}

	/// <summary>
	/// On success the record is found through the loaded object's parent (the holder from
	/// addEmptyGameObject), ZOOM records get a balloon animation, the record is dropped and the
	/// counter decremented; the last load starts the scenario unless a WS wait is active. On
	/// failure, every third failure (3, 6, …) shows a retry dialog when no other dialog is up and
	/// schedules the retry when it closes; other failures schedule a retry RETRY_INTERVAL later.
	/// </summary>
	private static void onLoadedTexture(bool iSuccess,UnityEngine.Object iObj)
	{
		NetLog.Log.d("Scenario.onLoadedTexture...",iSuccess,iObj,waitLoaindTextureForStartScenario,loadingResourceDatas.Count);
		if(iSuccess == true)
		{
			LoadingResourceData data = getLoaingResourceDataByParent((iObj as GameObject).transform.parent.transform);
			if(data.needInitializeAnimation == true)
			{
				ScenarioAnimationBalloon balloon = AddScenarioAnimation<ScenarioAnimationBalloon>(iObj as GameObject);
				balloon.Initialize(iObj as GameObject);
			}
			loadingResourceDatas.Remove(data);
			waitLoaindTextureForStartScenario--;
			if(waitLoaindTextureForStartScenario == 0 && isWaitOnShownScene == false)
			{
				startScenario();
			}
		}
		else
		{
			NetLog.Log.d("Scenario.LoadError",TextureLoader.wwwError);
			LoadingResourceData data = getLoaingResourceDataByParent((iObj as GameObject).transform);
			if(data != null)
			{
				data.retryCount++;
				if(data.retryCount % 3 == 0 && DialogManager.Instance.IsShow == false)
				{
					// Takes the text between the last '/' and the last '.', e.g. 'a/b/c.png' gives
					// 'c'.
					int iPos = data.URL.LastIndexOf("/");
					int lPos = data.URL.LastIndexOf(".");
					string fileName = data.URL.Substring(iPos + 1,lPos-iPos-1);
					retryTargetData = data;
					// The scenario camera is off while the message dialog is shown and is turned
					// back on in onCloseRetryMessageDialog.
					camera.SetActive(false);
					MessageDialog.ShowMessage("\n\n外部リソースの読み込みに失敗しました\n(" + fileName + ")\n\nリトライします。",onCloseRetryMessageDialog);
				}
				else
				{
					data.needRetry = true;
					data.nextRetryTime = APIBase.GetEpochMillsAdjustServer() + RETRY_INTERVAL;
				}
			}
		}
	}

	/// <summary>
	/// Only one retry target is held at a time, the one set when the dialog was shown.
	/// </summary>
	private static void onCloseRetryMessageDialog(Component aSender,Hashtable aData)
	{
		camera.SetActive(true);
		retryTargetData.needRetry = true;
		retryTargetData.nextRetryTime = APIBase.GetEpochMillsAdjustServer() + RETRY_INTERVAL;
	}

	/// <summary>
	/// Holders are parented to the current stage so they are hidden, shown and cleared together
	/// with it.
	/// </summary>
	private static GameObject addEmptyGameObject(int iIndex)
	{
		GameObject e = new GameObject();
		e.transform.parent = currentAttachStage.transform;
		e.transform.localScale = Vector3.one;
		return e;
	}


	/// <summary>
	/// Any type other than 1 or 2, including the 0 used by Hide, selects the default sprite.
	/// </summary>
	private static void setBGType(int iBGType)
	{
		string bgName;
		switch(iBGType)
		{
			case 1:	bgName = "si_next_ana0";	break;
			case 2: bgName = "si_next_ana1";	break;
			default: bgName = "kyo_color_black"; break;
		}
		bg_c.GetComponent<UISprite>().spriteName = bgName;
	}

	/// <summary>
	/// Sets one alpha on all five pieces; SetBGCircle later overrides only the centre piece's
	/// alpha.
	/// </summary>
	public static void SetBGAlpha(float iAlpha)
	{
		bg_c.GetComponent<UISprite>().alpha = iAlpha;
		bg_l.GetComponent<UISprite>().alpha = iAlpha;
		bg_r.GetComponent<UISprite>().alpha = iAlpha;
		bg_t.GetComponent<UISprite>().alpha = iAlpha;
		bg_b.GetComponent<UISprite>().alpha = iAlpha;
	}

	/// <summary>
	/// Sizes of zero or less are clamped to 0.0001 so the centre's alpha becomes 0 and only larger
	/// sizes show it at 0.5; isOnlyScale keeps the current centre position. Example X 100, Y 0, W
	/// 200, H 100: left edge 0, right 200, top 50, bottom -50, so the left piece sits at (0,0)
	/// scaled 640x100, the right at (200,0) scaled 440x100, and top and bottom at Y 50 and -50
	/// scaled 1280x590.
	/// </summary>
	public static void SetBGCircle(float iX,float iY,float iW,float iH,bool isOnlyScale = false)
	{
		if(iW <= 0f)
		{
			iW = 0.0001f;
		}
		if(iH <= 0f)
		{
			iH = 0.0001f;
		}
		if(isOnlyScale == true)
		{
			Vector3 local = bg_c.transform.localPosition;
			iX = local.x;
			iY = bg_c.transform.localPosition.y;
		}
		float offsetX = iW * 0.5f;
		float offsetY = iH * 0.5f;
		float lx = iX - offsetX;
		float rx = iX + offsetX;
		float ty = iY + offsetY;
		float by = iY - offsetY;

		bg_c.transform.localPosition = new Vector3(iX,iY,0f);
		bg_l.transform.localPosition = new Vector3(lx,iY,0f);
		bg_r.transform.localPosition = new Vector3(rx,iY,0f);
		bg_t.transform.localPosition = new Vector3(0f,ty,0f);
		bg_b.transform.localPosition = new Vector3(0f,by,0f);

		bg_c.transform.localScale = new Vector3(iW,iH,0f);
		bg_l.transform.localScale = new Vector3(lx + 640f,iH,0f);
		bg_r.transform.localScale = new Vector3(640f-rx,iH,0f);
		bg_t.transform.localScale = new Vector3(1280f,640f-by,0f);
		bg_b.transform.localScale = new Vector3(1280f,ty+640f,0f);

		bg_c.GetComponent<UISprite>().alpha = (iW > 0.0001f && iH > 0.0001f) ? 0.5f : 0f;
	}

	/// <summary>
	/// Example X 0, Y 0, W 200, H 100: top and bottom are 1280x590 centred at Y 345 and -345, left
	/// and right are 540x100 centred at X -370 and 370, so the five boxes tile the square from -640
	/// to 640 around the hole.
	/// </summary>
	public static void SetCollisionHole(float iX,float iY,float iW,float iH,bool isShowCollisionRect = false,bool isColNext = false)
	{
		NetLog.Log.d("Scenario.initCollisionHole SetCollisionHole:",iX,iY,iW,iH,isShowCollisionRect,isColNext);
		float offsetX = iW * 0.5f;
		float offsetY = iH * 0.5f;
		float lx = iX - offsetX;
		float rx = iX + offsetX;
		float ty = iY + offsetY;
		float by = iY - offsetY;
		float th = 640f - ty;
		float bh = by + 640f;
		float lw = lx + 640f;
		float rw = 640f - rx;
		float ThY = ty + th*0.5f;
		float BhY = by - bh*0.5f;
		float LwX = lx - lw*0.5f;
		float RwX = rx + rw*0.5f;

		collision_c.center =new Vector3(iX,iY,0);
		collision_c.size = new Vector3(iW,iH,1);
		collision_t.center =new Vector3(0f,ThY,0);
		collision_t.size = new Vector3(1280f,th,1);
		collision_b.center =new Vector3(0f,BhY,0);
		collision_b.size = new Vector3(1280f,bh,1);
		collision_l.center =new Vector3(LwX,iY,0);
		collision_l.size = new Vector3(lw,iH,1);
		collision_r.center =new Vector3(RwX,iY,0);
		collision_r.size = new Vector3(rw,iH,1);
		collisionRect.gameObject.SetActive(isShowCollisionRect);
		if(isShowCollisionRect == true)
		{
			collisionRect.gameObject.transform.localPosition = new Vector3(iX,iY,-10);
			collisionRect.gameObject.transform.localScale = new Vector3(iW,iH,1);
		}
		// collision_c is active only with COLNEXT, so without it a tap inside the hole hits none
		// of these five colliders.
		collision_c.gameObject.SetActive(isColNext);
	}

	/// <summary>
	/// A presence test only, so flags work even though their stored value is null.
	/// </summary>
	private static bool isExistOption(Hashtable iOneScenarioData,string iOptionKey)
	{
		return (iOneScenarioData != null && iOneScenarioData.ContainsKey(iOptionKey));
	}

	/// <summary>
	/// Invariant culture makes '1.5' parse the same on devices that use a comma as the decimal
	/// mark.
	/// </summary>
	private static float getFloatOption(Hashtable iOneScenarioData,string iOptionKey,float iDefailt = 0)
	{
		float option = iDefailt;
		if(isExistOption(iOneScenarioData,iOptionKey))
		{
			string data = getSpecialTagOption(iOneScenarioData[iOptionKey].ToString());
			option = float.Parse(data, System.Globalization.CultureInfo.InvariantCulture);
		}

		return option;
	}

	private static int getIntOption(Hashtable iOneScenarioData,string iOptionKey,int iDefailt = 0)
	{
		int option = iDefailt;
		if(isExistOption(iOneScenarioData,iOptionKey))
		{
			string data = getSpecialTagOption(iOneScenarioData[iOptionKey].ToString());
			option = int.Parse(data);
		}

		return option;
	}

	private static string getStringOption(Hashtable iOneScenarioData,string iOptionKey,string iDefailt = "")
	{
		string option = iDefailt;
		if(isExistOption(iOneScenarioData,iOptionKey))
		{
			string data = getSpecialTagOption(iOneScenarioData[iOptionKey].ToString());
			option = data;
		}
		return option;
	}

	/// <summary>
	/// Whole-value match only: 'Y:[PRESENTBOXBUTTON_Y]' becomes the present button's Y written in
	/// invariant culture, so getFloatOption can parse it.
	/// </summary>
	private static string getSpecialTagOption(string iOption)
	{
		var returnValue = iOption;
		for (int i = 0; i < SPECIAL_TAGS.Length; ++i)
		{
			if (iOption != SPECIAL_TAGS[i])
			{
				continue;
			}
			switch (iOption)
			{
				case "[PRESENTBOXBUTTON_Y]":
				{
					returnValue = Menu.GetButtonY("menu_btn_present").ToString(System.Globalization.CultureInfo.InvariantCulture);
					break;
				}
			}
		}
		return returnValue;
	}

	/// <summary>
	/// Stages are hidden by moving them far away rather than deactivating them, so their children
	/// stay alive and can keep loading.
	/// </summary>
	private static void hideAttachStage(GameObject iTarget)
	{
		NetLog.Log.d("Scenario.hideAttachStage...",iTarget.name);
		iTarget.transform.localPosition = ATTACHSTAGE_HIDE_POS;
	}

	private static void showAttachStage(GameObject iTarget)
	{
		NetLog.Log.d("Scenario.showAttachStage...",iTarget.name);
		iTarget.transform.localPosition = ATTACHSTAGE_SHOW_POS;
	}

	/// <summary>
	/// Each tag is replaced everywhere with the current player status value before parsing.
	/// </summary>
	private static string translateSpecialTag(string iData)
	{
		iData = translateOneSpecialTag(iData,"[USERNAME]",StatusAccessor.Status.MyStatus.NickName);
		iData = translateOneSpecialTag(iData,"[USERLV]",StatusAccessor.Status.MyStatus.Level.ToString());
		iData = translateOneSpecialTag(iData,"[SHOPNAME]",StatusAccessor.Status.MyStatus.ShopStatus.ShopName);
		iData = translateOneSpecialTag(iData,"[COIN]",StatusAccessor.Status.MyStatus.Coin.ToString());
		iData = translateOneSpecialTag(iData,"[GOLD]",StatusAccessor.Status.MyStatus.Gold.ToString());
		iData = translateOneSpecialTag(iData,"[USERID]",StatusAccessor.Status.MyStatus.FriendCode);
		iData = translateOneSpecialTag(iData,"[KI]",StatusAccessor.Status.MyStatus.ClassOfYear.ToString());
		return iData;
	}

	private static string translateOneSpecialTag(string iData,string iTag,string iReplaceData)
	{
		while(true)
		{
			// Replace covers every occurrence, so the next IndexOf normally finds none and the
			// loop returns.
			int index = iData.IndexOf(iTag);

			if(index == -1)
			{
				return iData;
			}

			iData = iData.Replace(iTag,iReplaceData);
		}
	}

	/// <summary>
	/// Linear search by reference; returns null when no record has that parent.
	/// </summary>
	private static LoadingResourceData getLoaingResourceDataByParent(Transform iParent)
	{
		for(int i = 0;i < loadingResourceDatas.Count;i++)
		{
			if(loadingResourceDatas[i].parent == iParent)
			{
				return loadingResourceDatas[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Per-texture load state: the URL, the holder it belongs under, a failure count, the next
	/// retry time in server-adjusted epoch milliseconds, and whether Update should request it
	/// again.
	/// </summary>
	public class LoadingResourceData
	{
		public string URL;
		public int retryCount;
		public Transform parent;
		public bool needInitializeAnimation;
		public long nextRetryTime;
		public bool needRetry;

		public LoadingResourceData(string iURL,Transform iParent,bool iNeedInitializeAnimation)
		{
			URL = iURL;
			parent = iParent;
			needInitializeAnimation = iNeedInitializeAnimation;
			retryCount = 0;
			nextRetryTime = 0;
			needRetry = false;
		}
	}

	/// <summary>
	/// Ends the tutorial if one is running and force-hides the overlay, which also fires any
	/// pending completion callback.
	/// </summary>
	private void OnClickCloseButton()
	{
		if (V2Tutorial.IsTutorial)
		{
			V2Tutorial.ForceEndTutorial();
		}

		Hide(true);
	}

	/// <summary>
	/// Stores the callback, then downloads the URL with a random string from SGUtils appended in a
	/// coroutine.
	/// </summary>
	public void LoadTextData(string iURL,OnLoadedTextData iOnLoadedTextData)
	{
		NetLog.Log.d("Scenario.LoadTextData");
		onLoadedTextData = iOnLoadedTextData;
		StartCoroutine(GetText(iURL));
	}

	IEnumerator GetText(string url)
	{
		WWW www = new WWW(url + SGUtils.GetRamdomURLStr(60));
		NetLog.Log.d("Scenario.GetText : ",www.url);
		yield return www;
		StopCoroutine("GetText");
		NetLog.Log.d("Scenario.GetText onLoadedText!",www.text);
		// The callback receives whatever text the request returned.
		onLoadedTextData(www.text);
	}
}
