/*
 * Plays the result scene of a boss or tower attack. On show it resets the screen from the last
 * attack's API results. It then loads the boss avatar, and the labor avatars one at a time, and
 * after the transition plays each labor's attack in turn. String events arriving in
 * ControllAnimation move each labor through its steps: ramen throw, heart, damage label, an
 * optional pursuit, the hit with an HP bar tween, then hiding the labor before the next one. When
 * the last labor finishes, or skip is pressed, the win or loss result appears and the buttons and
 * back key become usable. Boss and tower modes share this code and read APIBossAttack or
 * APITowerAttack depending on BossManager.Instance.IsTower.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/*
 * BossStage
 */
public class BossStage : SceneController ,APIBase.IAPIBaseEventHandler{
	/// <summary>
	/// Set to this in initializeScreen and cleared in ClearStatus.
	/// </summary>
	public static BossStage Instance;
	
	protected override string GetSoundName()
	{
		return "bgm03_Opposition_rough";
	}
	
	private Avatar bossAvatar;
	private List<Avatar> laborAvatars;
	private List<GameObject> attachLaborAvatars;
	private GameObject CloseLButton;
	private GameObject GetButton;
	private GameObject SellAndEXPUnit;
	private GameObject OuenButton;
	private List<Animation> kirakiraAnimations;
	private GameObject attachLaborAvatar;
	/// <summary>
	/// Loading cursor used by loadResourceOne and loadNext: 0 is the boss, and a value n above 0 is
	/// labor slot n-1.
	/// </summary>
	private int loadResourcesIndex;
	/// <summary>
	/// Playback cursor into laborAvatars, stManzokus and the labor work slots, all of which are
	/// kept in the same slot order.
	/// </summary>
	private int animationLaborIndex;
	private GameObject ramen;
	private Sprite heartAnimation;
	private Sprite heartSuper;
	private Sprite attachHeartSuper;
	private UILabel labelDamage;
	private GameObject resultBad;
	private GameObject resultGood;
	private GameObject tsuigeki;
	/// <summary>
	/// Running value drawn by the HP bar. It starts at the API's MNZK value and grows by the
	/// labor's start value in each startHitAnimation.
	/// </summary>
	private int mnzk;
	/// <summary>
	/// Start values, one per labor in slot order, filled from the attack API in initializeScreen.
	/// </summary>
	private List<int> stManzokus;
	private GameObject HPBar;
	/// <summary>
	/// Full-width scale captured in initializeScreen; getHPBarW scales it by the fill ratio.
	/// </summary>
	private float HPBarOrgW;
	private float HPBarOrgH;
	private Vector3 orgResultGoodScale;
	private Vector3 orgResultBadScale;
	/// <summary>
	/// Stays false until onFinishedResultAnimation, so PressBack does nothing while loading or
	/// animating.
	/// </summary>
	private bool isEnableBack;
	/// <summary>
	/// Per-labor flag that allows the pursuit to show at most once; reset when each labor starts
	/// and when it is hidden.
	/// </summary>
	private bool isShownTsuigeki;
	/// <summary>
	/// Zero means the button's position has not been captured yet. It is captured once, because
	/// onFinishedResultAnimation later moves the button.
	/// </summary>
	private Vector3 CloseLButtonOrgPos = Vector3.zero; //Inspectorマジック対応
	private GameObject ButtonSkip;
	/// <summary>
	/// Covers the stage until every avatar has loaded; loadNext hides it.
	/// </summary>
	private GameObject InitializeBg;
	
	// Use this for initialization
	void Start () {
		isEnableBack = false;
		ButtonSkip = SGUtils.FindRecursive(gameObject, "ButtonSkip");
		InitializeBg = SGUtils.FindRecursive(gameObject, "InitializeBg");
		InitializeBg.SetActive(true);
		
		NetLog.Log.d("BossStage.Start");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Uses getIsWin, so back on a win claims the reward just like the Get button does.
	/// </summary>
	public override void PressBack()
	{
		if (isEnableBack) {
			CloseStage(getIsWin());
		}
	}
	#region SCENE_LIFE_CYCLE
	
	/// <summary>
	/// initializeScreen must run before loadResources, because it creates the lists that
	/// loadResources clears.
	/// </summary>
	public override void OnShowScene(RamenPacket packet)
	{
		NetLog.Log.d("BossStage.OnShowScene", packet);
		isEnableBack = false;
		InitializeBg.SetActive(true);
		
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = false;
		
		initializeScreen();
		loadResources();
	}
	public override void OnPushScene(RamenPacket packet)
	{
		NetLog.Log.d("BossStage.OnPushScene", packet);
		// Hidden while another scene sits on top; OnPopScene shows it again.
		GetRootGameObject().SetActive(false);
	}
	public override void OnHideScene(RamenPacket packet)
	{
		NetLog.Log.d("BossStage.OnHideScene", packet);
		isEnableBack = false;
		Loader.Instance.MainUI.GetComponent<MainUI>().ButtonActive = true;
	}
	public override void OnPopScene(RamenPacket packet)
	{
		NetLog.Log.d("BossStage.OnPopScene", packet);
		GetRootGameObject().SetActive(true);
	}
	
	public override void ClearStatus()
	{
		Instance = null;
		if (BossManager.Instance != null) {
			BossManager.Instance.ClearStatus();
		}
	}
	
	#endregion SCENE_LIFE_CYCLE
	
	/// <summary>
	/// Registered as an observer in initializeScreen; it rebuilds the screen and reloads all
	/// avatars.
	/// </summary>
	public void OnLogin(NotificationCenter.Notification notification)
	{
		NetLog.Log.d(notification.name + " " + notification.sender + " " + notification.data);
		initializeScreen();
		loadResources();
	}
	
	#region API_HANDLER_AND_EVENT
	
	/// <summary>
	/// The Disabler is hidden whatever the result. Only a successful coop request disables the Ouen
	/// button; a failed one leaves it as it was.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d("BossStage.APIEventHandler(", iSuccess, iSender, ")");
		Disabler.Hide();
		
		if (iSuccess) {
			//共闘要請API
			if (iSender is APIBossCoopReq) {
				BossManager.Instance.CheckCoopReqResponse(iSender, iSuccess);
				OuenButton.GetComponent<SGButton>().isEnabled = false;
			}
		} else {
			//共闘要請API
			if (iSender is APIBossCoopReq) {
				BossManager.Instance.CheckCoopReqResponse(iSender, iSuccess);
			}
		}
	}

	#endregion API_HANDLER_AND_EVENT
	
	#region SKYWELL_ANIMATION_EVENT	
	/// <summary>
	/// Driven by animation clip events. LaborPause throws the ramen, RamenHit starts the heart,
	/// RamenPause applies the hit, StartShakeBoss starts the sparkles, and LaborHidden advances to
	/// the next labor. TsuigekiPause hides the pursuit image and throws another ramen for the same
	/// labor. Unknown strings are ignored.
	/// </summary>
	public void ControllAnimation(string controllType)
	{
		NetLog.Log.d("BossStage.ConrtollAnimation ***", controllType);
		switch (controllType) {
		case "LaborPause": //Rameが降った直後
			startRamenAnimation();
			break;
		case "LaborHidden":
			hiddenLabor();
			break;
		case "RamenHit": //Rameがハートマークで吹っ飛んだ直後
			startHeartAnimation();
			break;
		case "RamenPause": //Rameがぐるぐる飛んで戻っていった直後
			startHitAnimation();
			break;
		case "StartShakeBoss":
			startShakeBoss();
			break;
		case "TsuigekiPause":
			tsuigeki.SetActive(false);
			startRamenAnimation();
			break;
		}
	}
	#endregion SKYWELL_ANIMATION_EVENTs
	
	#region EVENT
	/// <summary>
	/// Stops every in-flight animation and jumps straight to the result, without advancing the
	/// labor cursor.
	/// </summary>
	public void OnClickSkipButton()
	{
		GameObject attachHeart = SGUtils.FindRecursive(gameObject, "AttachHeartAnimation");
		attachLaborAvatar.GetComponent<Animation>().Stop();
		attachLaborAvatar.SetActive(false);
		labelDamage.GetComponent<Animation>().Stop();
		labelDamage.gameObject.SetActive(false);
		tsuigeki.GetComponent<Animation>().Stop();
		tsuigeki.SetActive(false);
		ramen.GetComponent<Animation>().Stop();
		ramen.SetActive(false);
		
		attachHeart.GetComponent<Root>().Stop();
		attachHeart.SetActive(false);
		ShowResult();
	}
	
	#endregion EVENT
	
	/// <summary>
	/// Resets the cursor and drops the previous labor avatars, then starts the chain. Each avatar's
	/// ready callback calls loadNext, which loads the next one.
	/// </summary>
	private void loadResources()
	{
		NetLog.Log.d("BossStage.loadResources");
		loadResourcesIndex = 0;
		laborAvatars.Clear();
		SGUtils.DestroyChildren(attachLaborAvatar);
		attachLaborAvatars.Clear();
		loadResourceOne();
	}
	
	private void loadResourceOne()
	{
		NetLog.Log.d("BossStage.loadResourceOne", loadResourcesIndex);
		// Index 0 loads the boss. In tower mode the name is RBCRId and Phase joined by an
		// underscore, so for example RBCRId 12 and Phase 2 give 12_2.
		if (loadResourcesIndex == 0) {
			string bossResourceName;
			if (!BossManager.Instance.IsTower) {
				ItemBoss itemBoss = StatusAccessor.Status.BossStatus.GetSelectedBoss();
				ItemBossIns targeBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
				bossResourceName = StatusAccessor.Status.BossStatus.GetResourceName(itemBoss, targeBossIns, false);
			} else {
				ItemBossIns targeBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
				bossResourceName = targeBossIns.RBCRId + "_" + targeBossIns.Phase;
			}
			
			Root bossRoot = SGUtils.FindRecursive(gameObject, "AttachBossAvatar").GetComponent<Root>();
			bossRoot.Sorting = true;
			bossAvatar = AvatarBuilder.GetBossAvatar(bossRoot, bossResourceName, new Avatar.OnReady(OnReadyBossAvatar), 1.96f, 0);
			NetLog.Log.d("BossStage BossAvatar", bossAvatar);
		} else {
			// For example, loadResourcesIndex 3 loads labor slot 2.
			int laborIndex = loadResourcesIndex - 1;
			string laborID = string.Empty;
			if (!BossManager.Instance.IsTower) {
				laborID = StatusAccessor.Status.MyStatus.SpLaborWorkSlot[laborIndex].Id;
			} else {
				laborID = StatusAccessor.Status.MyStatus.TowerLaborWorkSlot[laborIndex].Id;
			}
			GameObject avatarSet = SGUtils.FindRecursive(gameObject, "AttachLaborAvatar");
			GameObject attachAvatar = Instantiate(Resources.Load("AttachAvatar")) as GameObject;
			attachAvatar.transform.parent = avatarSet.transform;
			attachAvatar.transform.localPosition = Vector3.zero;
			attachAvatar.transform.localScale = new Vector3(1, 1, 0);
			attachLaborAvatars.Add(attachAvatar);
			Root root = attachAvatar.GetComponent<Root>();
			root.Sorting = true;
			// The callback runs on both success and failure and always calls loadNext, so a failed
			// avatar does not stop the chain. Loaded avatars stay invisible until
			// startLaborOneShowAnimation.
			Avatar avatar = AvatarBuilder.GetLaborAvatar(root, laborID, delegate(Avatar iAvatar, bool iSuccess) {
				if (iSuccess) {
					iAvatar.Scale = 1.4f;
					iAvatar.SetFace("R");
					iAvatar.SetActDir("STAND", "F");
					iAvatar.Parent.GetComponent<Root>().Visible = false;
					ItemLabor itemlabor = StatusAccessor.Status.Master.GetItem<ItemLabor>("6",
							laborID);
					if (itemlabor != null)
						Avatar.ScaleAndOffset(iAvatar,
								itemlabor.OffsetX,
								itemlabor.OffsetY,
								itemlabor.Scale);
				} else {
						NetLog.Log.e("Error BossStage.OnReadyLaborAvatar");
				}
				loadNext();
			});
			// The list is kept in slot order, which startHeartAnimation relies on to read the same
			// slot's attribute and pursuit data.
			laborAvatars.Add(avatar);
		}
	}
	
	/// <summary>
	/// Looks up the scene objects, hides them, and fills the labels, stamina, mnzk and stManzokus
	/// from whichever attack API matches the mode. It ends by drawing the HP bar.
	/// </summary>
	private void initializeScreen()
	{
		NetLog.Log.d("BossStage.initializeScreen");
		Instance = this;
		
		stManzokus = new List<int>();
		
		CloseLButton = SGUtils.FindRecursive(gameObject, "ButtonCloseL");
		GetButton = SGUtils.FindRecursive(gameObject, "ButtonGet");
		OuenButton = SGUtils.FindRecursive(gameObject, "Btn_Ouen");
		
		if (CloseLButtonOrgPos == Vector3.zero) {//Inspectorマジック対応
			CloseLButtonOrgPos = CloseLButton.transform.localPosition;
		}
		resultGood = SGUtils.FindRecursive(gameObject, "Result_Good");
		resultBad = SGUtils.FindRecursive(gameObject, "Result_Bad");
		
		//Inspectorマジック対応
		orgResultGoodScale = resultGood.transform.localScale;
		orgResultBadScale = resultBad.transform.localScale;
		
		SellAndEXPUnit = SGUtils.FindRecursive(gameObject, "SellAndEXPUnit");
		ramen = SGUtils.FindRecursive(gameObject, "Ramen");
		labelDamage = SGUtils.FindRecursive(gameObject, "Label_Damage").GetComponent<UILabel>();
		
		// The Wakai label appears only on a tower win.
		bool IsWakai = BossManager.Instance.IsTower && getIsWin();
		SGUtils.FindRecursive(SellAndEXPUnit, "WakaiPtLabel").SetActive(IsWakai);
		
		HPBar = SGUtils.FindRecursive(gameObject, "HPBar");
		HPBarOrgW = HPBar.transform.localScale.x;
		HPBarOrgH = HPBar.transform.localScale.y;
		
		tsuigeki = SGUtils.FindRecursive(gameObject, "Tsuigeki");
		tsuigeki.GetComponent<UISprite>().spriteName = "spguest_tuigekiskill" + BossManager.Instance.AttackRamenSoupCategory;

		tsuigeki.SetActive(false);
		
		SGUtils.FindRecursive(gameObject, "Curtain").SetActive(!BossManager.Instance.IsTower);
		SGUtils.FindRecursive(gameObject, "CurtainTower").SetActive(BossManager.Instance.IsTower);

		NotificationCenter.DefaultCenter.AddObserver(this, "OnLogin");
		
		// Collects Kirakira0, Kirakira1 and so on, stopping at the first missing number; a gap
		// hides every later object from the list.
		kirakiraAnimations = new List<Animation>();
		int i = 0;
		while (true) {
			GameObject kirakiraObj = SGUtils.FindRecursive(gameObject, "Kirakira" + i);
			if (kirakiraObj == null) break;
			GameObject aaa = kirakiraObj.transform.FindChild("Kirakira").gameObject;
			Animation kirakiraAnimation = aaa.GetComponent<Animation>();
			kirakiraAnimations.Add(kirakiraAnimation);
			i++;
		}
		attachLaborAvatar = SGUtils.FindRecursive(gameObject, "AttachLaborAvatar");
		laborAvatars = new List<Avatar>();
		attachLaborAvatars = new List<GameObject>();
		
		// If a load fails, the matching field stays null and startHeartAnimation skips that heart.
		Sprite attachHeart = SGUtils.FindRecursive(gameObject, "AttachHeartAnimation").GetComponent<Root>();
		SWFLoader.LoadFromResouceSync(attachHeart, "heartAnimation", new OnAssetLoadedDelegate(OnLoadedHeartAnimation)); 
		
		attachHeartSuper = SGUtils.FindRecursive(gameObject, "AttachHeartSuper").GetComponent<Root>();
		SWFLoader.LoadFromResouceSync(attachHeartSuper, "heartSuper", new OnAssetLoadedDelegate(OnLoadedHeartSuper));
		attachHeartSuper.GetComponent<Root>().Alphablending = true;
		
		//初期化：inspectorで指定したが消えても大丈夫なように
		CloseLButton.SetActive(false);
		GetButton.SetActive(false);
		OuenButton.SetActive(false);
		SellAndEXPUnit.SetActive(false);
		ramen.SetActive(false);
		labelDamage.gameObject.SetActive(false);
		labelDamage.gameObject.SetActive(false);
		resultGood.SetActive(false);
		resultBad.SetActive(false);
		for (int j = 0; j < kirakiraAnimations.Count; j++) {
			kirakiraAnimations[j].gameObject.SetActive(false);
		}
		
		//ramen設定
		ramen.GetComponent<UISprite>().spriteName = "spquest1_ramen" + BossManager.Instance.AttackRamenSoupCategory;
		//取得ゴールド経験値等
		if (!BossManager.Instance.IsTower) {
			SellAndEXPUnit.transform.Find("Label_Price").gameObject.GetComponent<UILabel>().text = APIBossAttack.Sales.ToString();
			SellAndEXPUnit.transform.Find("Label_EXP").gameObject.GetComponent<UILabel>().text = APIBossAttack.Exp.ToString();
			SellAndEXPUnit.transform.Find("Label_Motenashi").gameObject.GetComponent<UILabel>().text = APIBossAttack.AtkMnzk.ToString();
			StatusAccessor.Status.MyStatus.Stamina = APIBossAttack.Stamina;
			StatusAccessor.Status.MyStatus.MaxStamina = APIBossAttack.MaxStamina;
			//接続端末時刻
			StaminaTimer.Instance.ResetTimer(APIBossAttack.NextStaminaAdTime);
			
			mnzk = APIBossAttack.MNZK;
			// 受注開始時のおもてなし率
			stManzokus.Clear();
			// Builds one entry per labor, in the same order as the labor slots.
			for (int j = 0; j < APIBossAttack.LaborNum; j++) {
				APIBossAttack.LaborItem item = APIBossAttack.LaborItems[j];
				stManzokus.Add(item.StMNZK);
			}
			// On a win against someone else's boss, the request count is decreased but never below
			// 0; on a win against your own boss, Main is told instead.
			if (getIsWin()) {
				if (!StatusAccessor.Status.BossStatus.TargetBossIns.IsOwn) {
					//自分以外のボス
					if (StatusAccessor.Status.MyStatus.BossReqCount > 0) {
						StatusAccessor.Status.MyStatus.BossReqCount--;
					}
				} else {
					Loader.Instance.Main.GetComponent<Main>().BossWasKilled(true);
				}
			}
		} else {
			SellAndEXPUnit.transform.Find("Label_Price").gameObject.GetComponent<UILabel>().text = APITowerAttack.Sales.ToString();
			SellAndEXPUnit.transform.Find("Label_EXP").gameObject.GetComponent<UILabel>().text = APITowerAttack.Exp.ToString();
			SellAndEXPUnit.transform.Find("Label_Motenashi").gameObject.GetComponent<UILabel>().text = APITowerAttack.AtkManzk.ToString();
			StatusAccessor.Status.MyStatus.Stamina = APITowerAttack.Stamina;
			StatusAccessor.Status.MyStatus.MaxStamina = APITowerAttack.MaxStamina;
			//接続端末時刻
			StaminaTimer.Instance.ResetTimer(APITowerAttack.NextStaminaAddTime);
			
			mnzk = APITowerAttack.Manzk;
			// 受注開始時のおもてなし率
			stManzokus.Clear();
			for (int j = 0; j < APITowerAttack.LaborNum; j++) {
				APITowerAttack.Labor item = APITowerAttack.Labors[j];
				stManzokus.Add(item.StManzk);
			}
		}
		
		redrawHPBar(mnzk);
	}
	
	// おもてなし残量から、HPバーの横幅を算出する
	private float getHPBarW(float iMnzk)
	{
		// Divides by the boss's MaxMnzk and caps the ratio at 1. For example, 150 of 200 gives
		// 0.75 of the full width, and 300 of 200 gives the full width. With a MaxMnzk of 0, a
		// positive value gives infinity, which is capped to 1.
		float p = iMnzk / StatusAccessor.Status.BossStatus.TargetBossIns.MaxMnzk;
		if (p > 1) p = 1;
		return HPBarOrgW * p;
	}
	
	// おもてなし残量をもとにHPバーを更新する
	private void redrawHPBar(float iMnzk)
	{
		float w = getHPBarW(iMnzk);
		// A 0/0 division gives NaN and becomes 0. Any width of zero or below is raised to 0.001,
		// so the x scale never reaches zero.
		if (float.IsNaN(w)) w = 0;
		if (w <= 0f) w = 0.001f;
		HPBar.transform.localScale = new Vector3(w, HPBarOrgH, 1f);
	}
	
	private void startAnimation()
	{
		startLaborAnimation();
	}
	
	private void startLaborAnimation()
	{
		animationLaborIndex = 0;
		isShownTsuigeki = false;
		startLaborOneShowAnimation();
	}
	
	/// <summary>
	/// The avatar is shown and walks only if it loaded. The show clip always plays, so its events
	/// keep the sequence moving even without an avatar.
	/// </summary>
	private void startLaborOneShowAnimation()
	{
		//Laborが降ってくる
		if (animationLaborIndex < laborAvatars.Count && laborAvatars[animationLaborIndex] != null) {
			laborAvatars[animationLaborIndex].Parent.GetComponent<Root>().Visible = true;
			laborAvatars[animationLaborIndex].Act("WALK");
		}
		attachLaborAvatar.GetComponent<Animation>().Play("BossStageLaborShow");
	}
	
	/// <summary>
	/// The first pass shows the labor's start value. A pursuit pass shows the API's pursuit value
	/// instead. The big heart plays only when the labor's attribute equals the boss's attribute.
	/// </summary>
	private void startHeartAnimation()
	{
		//おもてなし減る演出
		laborAvatars[animationLaborIndex].Act("STAND");
		SoundManager.PlaySE("se41");
		if (heartAnimation != null) {
			heartAnimation.GotoAndPlay(2);
		}
		
		//ダメージ数アニメーション
		int mnzk;
		if (!isShownTsuigeki) {
			mnzk = stManzokus[animationLaborIndex];
		} else {
			if (!BossManager.Instance.IsTower) {
				mnzk = APIBossAttack.LaborItems[animationLaborIndex].PursuitMnzk;
			} else {
				mnzk = APITowerAttack.Labors[animationLaborIndex].PursuitManzk;
			}
		}
		
		labelDamage.text = mnzk.ToString();
		labelDamage.gameObject.SetActive(true);
		labelDamage.GetComponent<Animation>().Play();
		
		//おっきいハート
		int laborAttribute;
		if (!BossManager.Instance.IsTower) {
			laborAttribute = StatusAccessor.Status.MyStatus.SpLaborWorkSlot[animationLaborIndex].Labor.LaborAbility.Attribute;
		} else {
			laborAttribute = StatusAccessor.Status.MyStatus.TowerLaborWorkSlot[animationLaborIndex].Labor.LaborAbility.Attribute;
		}
		int bossAttribute = StatusAccessor.Status.BossStatus.TargetBossIns.Attribute;
		NetLog.Log.d("BossStage.startHeartAnimation index:", animationLaborIndex, "laborAttribute:", laborAttribute, "bossAttribute:", bossAttribute);
		if (laborAttribute == bossAttribute && heartSuper != null) {
			heartSuper.Visible = true;
			heartSuper.GotoAndPlay(1);
		}
	}
	
	/// <summary>
	/// Adds the labor's start value to the running mnzk and tweens the bar to the new width over
	/// 0.8 seconds. A zero value leaves the bar alone.
	/// </summary>
	private void startHitAnimation()
	{
		GameObject spotLight1 = SGUtils.FindRecursive(gameObject, "SpotLight_Front_Animation");
		spotLight1.GetComponent<FadeoutAnimation>().Show(500, 1);
		
		// ボスの振動（ヒットしたときの）
		GameObject bossAvatarSet = SGUtils.FindRecursive(gameObject, "AttachBossAvatar");
		Animation bossAnimation = bossAvatarSet.GetComponent<Animation>();
		bossAnimation.Play();
		
		if (stManzokus[animationLaborIndex] != 0) {
			mnzk += stManzokus[animationLaborIndex];
			TweenScale t = TweenScale.Begin(HPBar, 0.8f, new Vector3(getHPBarW(mnzk), HPBarOrgH, 1f));
			t.method = UITweener.Method.EaseOut;
		}
	}
	
	private void startShakeBoss()
	{
		startKirakiraAnimation();
	}
	
	/// <summary>
	/// Keeps the first child sprite and stops it; startHeartAnimation later plays it from frame 2.
	/// </summary>
	private void OnLoadedHeartAnimation(bool iSuccess, UnityEngine.Object iObj)  
	{
		if (iSuccess) {
			heartAnimation = (iObj as GameObject).GetComponent<Sprite>().GetChildAt(0) as Sprite;
			heartAnimation.Stop();
			heartAnimation.OnEnterFrame = new Sprite.OnEnterFrameCallback(OnEnterFrameHeartAnimation); 
		}
	}
	
	/// <summary>
	/// On the last frame the heart rewinds to frame 1. The pursuit then plays if this labor has not
	/// shown one yet and its PursuitRate is above 0; otherwise the labor is hidden. The pursuit
	/// clip later sends TsuigekiPause.
	/// </summary>
	private void OnEnterFrameHeartAnimation(Sprite sp)
	{
		if (sp.CurrentFrame == sp.TotalFrames) {
			sp.GotoAndStop(1);
			
			bool isShow;
			if (!BossManager.Instance.IsTower) {
				isShow = !isShownTsuigeki && APIBossAttack.LaborItems[animationLaborIndex].PursuitRate > 0;
			} else {
				isShow = !isShownTsuigeki && APITowerAttack.Labors[animationLaborIndex].PursuitRate > 0;
			}
			
			if (isShow) {
				isShownTsuigeki = true;
				tsuigeki.SetActive(true);
				tsuigeki.GetComponent<UnityEngine.Animation>().Play();
				Loader.Instance.voiceLoader.Play("MOTENASHI_TSUIGEKI");
			}else{
				startLaborOneHideAnimation();
			}
		}
	}
	
	private void OnLoadedHeartSuper(bool iSuccess, UnityEngine.Object iObj)
	{
		if (iSuccess) {
			heartSuper = (iObj as GameObject).GetComponent<Sprite>();
			heartSuper.Stop();
			heartSuper.Visible = false;
			heartSuper.OnEnterFrame = new Sprite.OnEnterFrameCallback(OnEnterFrameHeartSuper);
		}
	}
	
	/// <summary>
	/// Rewinds and hides the big heart after one play.
	/// </summary>
	private void OnEnterFrameHeartSuper(Sprite sp)
	{
		if (sp.CurrentFrame == sp.TotalFrames) {
			sp.GotoAndStop(1);
			sp.Visible = false;
		}
	}
	
	private void startLaborOneHideAnimation()
	{
		attachLaborAvatar.GetComponent<Animation>().Play("BossStageLaborHide");
		laborAvatars[animationLaborIndex].Act("WALK");
	}
	
	private void startKirakiraAnimation()
	{
		for (int i = 0; i < kirakiraAnimations.Count; i++) {
			Animation kirakiraAnimation = kirakiraAnimations[i];
			kirakiraAnimation.gameObject.SetActive(true);
			kirakiraAnimation.Play();
		}
	}
	
	private void startRamenAnimation()
	{
		ramen.SetActive(true);
		ramen.GetComponent<UnityEngine.Animation>().Play();
	}
	
	/// <summary>
	/// Destroys the current avatar's parent object, then moves the cursor on. After the last labor
	/// it shows the result instead.
	/// </summary>
	private void hiddenLabor()
	{
		if (animationLaborIndex < laborAvatars.Count && laborAvatars[animationLaborIndex] != null && laborAvatars[animationLaborIndex].Parent != null) {
			Destroy(laborAvatars[animationLaborIndex].Parent);
		}
		animationLaborIndex++;
		isShownTsuigeki = false;
		if (animationLaborIndex < laborAvatars.Count) {
			startLaborOneShowAnimation();
		} else {
			ShowResult();
		}
	}
	
	private void ShowResult()
	{
		//演出終了。リザルト系の演出を始める。
		ButtonSkip.SetActive(false);
		SellAndEXPUnit.SetActive(true);
		SellAndEXPUnit.GetComponent<UnityEngine.Animation>().Play();
		
		
		bool isWin = getIsWin();
		resultGood.SetActive(isWin);
		resultBad.SetActive(!isWin);
		
		GameObject imageObj;
		Vector3 scale;
		
		if (isWin) {
			SoundManager.PlaySE("se43_c");
			imageObj = resultGood;
			scale = orgResultGoodScale;
			Loader.Instance.voiceLoader.Play("MOTENASHI_END");
		} else {
			SoundManager.PlaySE("se43_a");
			imageObj = resultBad;
			scale = orgResultBadScale;
			Loader.Instance.voiceLoader.Play("MOTENASHI_OKAWARI");
		}
		// The image starts at 0.01 scale and bounces over 1.5 seconds to the scale saved in
		// initializeScreen; when the tween finishes, onFinishedResultAnimation enables the
		// buttons.
		imageObj.transform.localScale = new Vector3(0.01f, 0.01f, 1);
		TweenScale t = TweenScale.Begin(imageObj, 1.5f, scale);
		t.method = UITweener.Method.BounceIn;
		t.onFinished = onFinishedResultAnimation;

		endAnimation();
	}
	
	/// <summary>
	/// In boss mode a win shows Get. A loss shows Close, and for your own boss also Ouen, which is
	/// enabled only if no coop request was made yet; otherwise Close is centred at x 0. Tower mode
	/// always shows a centred Close.
	/// </summary>
	private void onFinishedResultAnimation(UITweener iTweener)
	{
		NetLog.Log.d("BossStage.onFinishedResultAnimation...", getIsWin());
		if (!BossManager.Instance.IsTower) {
			if (getIsWin()) {
				GetButton.SetActive(true);
			} else {
				CloseLButton.SetActive(true);
				if (!BossManager.Instance.IsTower) {
					if (StatusAccessor.Status.BossStatus.TargetBossIns.IsOwn) {
						CloseLButton.transform.localPosition = CloseLButtonOrgPos;
						OuenButton.SetActive(true);
						if (!StatusAccessor.Status.BossStatus.TargetBossIns.IsCoopReq) {
							OuenButton.GetComponent<SGButton>().isEnabled = true;
						} else {
							OuenButton.GetComponent<SGButton>().isEnabled = false;
						}
					} else {
						CloseLButton.transform.localPosition = new Vector3(0, CloseLButtonOrgPos.y, CloseLButtonOrgPos.z);
						OuenButton.SetActive(false);
					}
				}
			}
		} else {
			CloseLButton.SetActive(true);
			CloseLButton.transform.localPosition = new Vector3(0, CloseLButtonOrgPos.y, CloseLButtonOrgPos.z);
			OuenButton.SetActive(false);
		}
		Disabler.Hide();
		isEnableBack = true;
	}
	
	/// <summary>
	/// A win means the current value has reached the boss's MaxMnzk; for example, 200 against 200
	/// is a win.
	/// </summary>
	private bool getIsWin()
	{
		if (!BossManager.Instance.IsTower) {
			return APIBossAttack.CurMnzk >= StatusAccessor.Status.BossStatus.TargetBossIns.MaxMnzk;
		} else {
			return APITowerAttack.CurManzk >= StatusAccessor.Status.BossStatus.TargetBossIns.MaxMnzk;
		}
	}
	
	/// <summary>
	/// Only boss mode reports the earned gold to Mission.
	/// </summary>
	private void endAnimation()
	{
		if (!BossManager.Instance.IsTower) {
			//ミッションの更新
			Mission.Instance.EarnedGold(APIBossAttack.Sales);
		}
	}
	
	/// <summary>
	/// Faces the boss left. It is flipped on every frame and given priority 1, then loading
	/// continues whether or not the avatar succeeded.
	/// </summary>
	private void OnReadyBossAvatar(Avatar iAvatar, bool iSuccess)
	{
		if (iSuccess) {
			iAvatar.SetFace("L");
			iAvatar.SetActDir("STAND", "F");
			iAvatar.AvatarClip.OnEnterFrame = delegate(Sprite sp) {
				sp.Flip();
				int priority = 1;
				sp.SetPriority(ref priority);
			};
		} else {
			NetLog.Log.e("Error BossStage.OnReadyBossAvatar");
		}		
		loadNext();
	}
	
	private void onHiddenTransition(bool iSuccess)
	{
		startAnimation();
	}
	
	/// <summary>
	/// For example, with LaborNum 3 the boss loads at index 0 and labors at 1 to 3. After the third
	/// labor the index reaches 4, which is more than 3, so InitializeBg is hidden and the
	/// transition hides; its callback then starts the animation.
	/// </summary>
	private void loadNext()
	{
		loadResourcesIndex++;
		int labor = BossManager.Instance.IsTower ? APITowerAttack.LaborNum : APIBossAttack.LaborNum;
		if (loadResourcesIndex > labor) {
			InitializeBg.SetActive(false);
			Transition.Hide(onHiddenTransition, 500L);
		} else {
			loadResourceOne();
		}
	}
	
	private void OnClickCloseLButton()
	{
		CloseStage(false);
	}
	
	private void OnClickGetButton()
	{
		CloseStage(true);
	}
	
	private void OnClickOuenButton()
	{
		APIBossCoopReq.Exec(this, StatusAccessor.Status.BossStatus.TargetBossIns.RBInsId);
	}
	
	/// <summary>
	/// A win first requests the reward and closes in OnGotReward; a loss closes at once. Both send
	/// is_closed_stage set to true.
	/// </summary>
	private void CloseStage(bool iIsWin)
	{
		if (iIsWin) {
			BossManager.Instance.GetReward(StatusAccessor.Status.BossStatus.TargetBossIns, OnGotReward);
		} else {
			RamenPacket packet = new RamenPacket(string.Empty, null);
			packet.SetValue("is_closed_stage", true);
			RemoveSelf(packet);
		}
	}
	
	private void OnGotReward(bool iIsOwn)
	{
		RamenPacket packet = new RamenPacket(string.Empty, null);
		packet.SetValue("is_closed_stage", true);
		RemoveSelf(packet);
	}
}
