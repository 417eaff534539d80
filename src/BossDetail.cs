/*
 * Drives a boss detail screen that runs in a normal mode and a tower mode, chosen by
 * BossManager.Instance.IsTower. OnShowScene caches UI references and calls initialize. In normal
 * mode, initialize waits on BossManager for phase and instance-list callbacks and then asks the
 * server for instance info; in tower mode it draws straight from APITowerGetStatus data. Server
 * replies come back through APIEventHandler, which dispatches on the sender's type and ends in
 * onGotBossInsInfo to lay out the screen. State is read from and written to StatusAccessor.Status,
 * above all BossStatus.TargetBossIns, and OnPopScene reacts to packet keys left by the scenes
 * pushed from here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Scene controller that also receives API replies: each API Exec call in this class passes this as
/// its handler.
/// </summary>
public class BossDetail : SceneController, APIBase.IAPIBaseEventHandler
{
	public GameObject AttachDialog { get; set; }

	private void Start() 
	{
		NetLog.Log.d("BossDetail.Start");
		// The static reference is published here and cleared again in ClearStatus.
		Instance = this;
	}

	protected override string GetSoundName()
	{
		// Background music name returned to the SceneController base for this scene.
		return "bgm01_base_rough";
	}

	private void Update()
	{
		// Runs every frame so the countdown keeps ticking; showBossInsListLeftTime does nothing
		// until OnShowScene has cached the labels and a TargetBossIns exists.
		showBossInsListLeftTime();
	}

	public override void OnShowScene(RamenPacket packet)
	{
		NetLog.Log.d("BossDetail.OnShowScene", packet);

		// Reset on every show so the click handlers and back press that check isBusy accept input
		// again.
		isBusy = false;
		BossManager.Instance.IsAttacked = false;

		AttachDialog = SGUtils.FindRecursive(this.gameObject, "AttachDialog");
		// Every lookup below is by child name, so these names must match the scene hierarchy.
		leftTimeLabel = SGUtils.FindRecursive(this.gameObject, "Label_LeftTime").gameObject.GetComponent<UILabel>();
		endLabel = SGUtils.FindRecursive(this.gameObject, "Label_End").gameObject.GetComponent<UILabel>();
		motenashiButton = SGUtils.FindRecursive(this.gameObject, "Btn_Motenashi").GetComponent<UIButton>();
		getPrizeButton = SGUtils.FindRecursive(this.gameObject, "Btn_GetPrize").GetComponent<UIButton>();
		manpukuGachaButton = SGUtils.FindRecursive(this.gameObject, "Btn_ManpukuGacha").GetComponent<UIButton>();
		bossNameLabel = SGUtils.FindRecursive(this.gameObject, "Label_BossName").GetComponent<UILabel>();
		bossAttribute = SGUtils.FindRecursive(this.gameObject, "GameObject_Attribute");
		closeButton = SGUtils.FindRecursive(this.gameObject, "Btn_Close").GetComponent<SGButton>();
		// Titles and the Hakkensha and Ouen groups are toggled once per show by mode; tower mode
		// hides both groups.
		SGUtils.FindRecursive(this.gameObject, "Title_Normal").SetActive(!BossManager.Instance.IsTower);
		SGUtils.FindRecursive(this.gameObject, "Title_Tower").SetActive(BossManager.Instance.IsTower);
		SGUtils.FindRecursive(this.gameObject, "GameObject_Hakkensha").SetActive(!BossManager.Instance.IsTower);
		SGUtils.FindRecursive(this.gameObject, "GameObject_Ouen").SetActive(!BossManager.Instance.IsTower);
		ouenButton = SGUtils.FindRecursive(this.gameObject, "Btn_Ouen").GetComponent<UIButton>();
		GameObject manzokuBar = SGUtils.FindRecursive(this.gameObject, "ManzokuBar").gameObject;
		// The unscaled bar width is read here, before initializeBossDetail rescales the bar, and
		// serves as the full width: with width 300 and GetManzokuPer 0.25, the bar is drawn at 75.
		manzokuBarW = manzokuBar.transform.localScale.x;
		// Close stays disabled until onGotBossInsInfo has drawn the screen, so the screen cannot
		// be closed while the first load is still running.
		closeButton.isEnabled = false;

		// Only the presence of the key matters, not its value; this local shadows the field of the
		// same name, which initialize then sets.
		bool isFromBossList = packet.ContainsKey("is_from_bosslist");
		isGotRewardWithOwn = false;

		// スタミナの回復を受け取るイベント
		StaminaTimer.Instance.OnStaminaRecover += OnStaminaRecover;

		// Starts the load; the screen is only finished later, in onGotBossInsInfo.
		initialize(isFromBossList);

		NetLog.Log.d("BossDetail.OnShowScene TargetBossIns:", StatusAccessor.Status.BossStatus.TargetBossIns);
	}

	public override void OnPushScene(RamenPacket packet)
	{
		// Hides the whole scene while another scene is pushed on top of it.
		GetRootGameObject().SetActive(false);
	}

	public override void OnHideScene(RamenPacket packet)
	{
		// Removes the handler added in OnShowScene, so repeated shows do not stack subscriptions
		// on the shared StaminaTimer.
		NetLog.Log.d("BossDetail.OnHideScene", packet);

		// スタミナの回復を受け取るイベント
		StaminaTimer.Instance.OnStaminaRecover -= OnStaminaRecover;
	}

	/// <summary>
	/// In normal mode the flags are read with GetBoolValue, so a key set to false counts as absent;
	/// in tower mode only their presence is checked with ContainsKey.
	/// </summary>
	public override void OnPopScene(RamenPacket packet)
	{
		NetLog.Log.d("BossDetail.OnPopScene", packet);

		isBusy = false;
		
		if (!BossManager.Instance.IsTower)
		{
			// Back from a successful attack: move on to BossStage and record the mission as
			// Treated for the player's own boss or Supported for someone else's.
			if (packet.GetBoolValue("didbossattack", false))	// ボスに攻撃して戻ってきました
			{
				NetLog.Log.d("BossDetail.OnPopScene 攻撃成功で戻ってきた");
				Transition.Hide(null);
				Disabler.Show(false, false);
				OnAttacked();
				if (StatusAccessor.Status.BossStatus.TargetBossIns.IsOwn)
				{
					Mission.Instance.Treated(StatusAccessor.Status.BossStatus.RBId);
				}
				else
				{
					Mission.Instance.Supported(StatusAccessor.Status.BossStatus.RBId);
				}
			}
			else if (packet.GetBoolValue("returnbosswitherror", false)) 	// ボスが既に倒されている状態で戻ってきました
			{
				NetLog.Log.d("BossDetail.OnPopScene ボスが既に倒されていた");
				// The boss was already gone: mark the close as a kill return so OnClickCloseButton
				// adds returnfrombosswithkill, then reload through the boss-list path.
				isGotRewardWithOwn = true;
				initialize(true);

				// Main is notified only when the target is the instance recorded in
				// BossStatus.RBInsId.
				if (StatusAccessor.Status.BossStatus.TargetBossIns.RBInsId == StatusAccessor.Status.BossStatus.RBInsId)
				{
					Loader.Instance.Main.GetComponent<Main>().BossWasKilled(true);
				}
			}
			else
			{
				NetLog.Log.d("BossDetail.OnPopScene その他");
				// Any other return reloads only when the pushed scene reports a closed stage.
				if (packet.ContainsKey("is_closed_stage"))
				{
					initialize(true);
				}
			}
		}
		else
		{
			NetLog.Log.d("BossDeatail.OnPopScene 戻ってきた");

			// In tower mode an error return leaves this scene at once instead of reloading.
			if (packet.ContainsKey("returnbosswitherror"))
			{
				// ★ error
				NetLog.Log.d("BossDeatail.OnPopScene ラーメン作成から戻ってきた[ERROR]");
				this.RemoveSelf(packet);
			}
			else if (packet.ContainsKey("didbossattack"))
			{
				// ★ ラーメン作成から戻ってきた (攻撃)
				NetLog.Log.d("BossDeatail.OnPopScene ラーメン作成から戻ってきた[ATTACKED]");
				Transition.Hide(null);
				Disabler.Show(false, false);
				OnAttacked();
			}
			else if (packet.ContainsKey("is_closed_stage"))
			{
				// ★ 演出画面から戻ってきた ※ここから始まる事はまずないと思ってます
				NetLog.Log.d("BossDeatail.OnPopScene 演出から戻ってきた");
				// Refetches tower status; its reply in APIEventHandler rebuilds TargetBossIns and
				// then either reinitialises or leaves for RamenTower.
				APITowerGetStatus.Exec(this);
			}
			else
			{
				NetLog.Log.d("BossDeatail.OnPopScene ラーメン作成から戻ってきた[CLOSED]");
				// ★ normal (★リターン用ボタンが無いので多分通ることは無いはず)
			}
		}
	}

	public override void ClearStatus()
	{
		// Dropping the avatar handle means the next initializeBossDetail has no previous avatar
		// clip to remove.
		Instance = null;
		bossAvatar = null;
	}

	public override void PresentBoxReceived()
	{
		// Redraws stamina only; the button states are not refreshed here.
		redrawStaminaUnit();
	}

	public void OnApplicationPause(bool isPause)
	{
		// Unity sends this on pause and on resume; only resume redraws, since stamina and button
		// states may be stale after time in the background.
		if (!isPause)
		{
			// アプリがアクティブになってしまったので再描画する
			redrawStaminaUnit();
			redrawMotenashiAndGetRewardButton();
		}
	}

	#region private methods

	private void initialize(bool iIsFromBossList)
	{
		NetLog.Log.d("BossDetail.initialize... isFromBossList:", iIsFromBossList);
		// Stored for OnGotNextBossPhase, which runs later as a callback and chooses its path from
		// this flag.
		isFromBossList = iIsFromBossList;

		if (!BossManager.Instance.IsTower)
		{
			// Continues in OnGotNextBossPhase once BossManager has the phase data.
			BossManager.Instance.GetNextBossPhase(OnGotNextBossPhase);
		}
		else
		{
			// Tower mode skips the phase and list requests.
			OnGotNextBossPhaseTower();
		}

		// Runs on every initialize, while the load above may still be in progress.
		BossGachaBanner.Instance.Initialize();
	}

	public void OnGotNextBossPhase()
	{
		NetLog.Log.d("BossDetail.OnGotNextBossPhase()");

		// Coming from the boss list, the target was already chosen there, so only its detail is
		// fetched. Otherwise the current boss is selected, the target is cleared and the instance
		// list is loaded first; getBossInsInfo then reads whatever TargetBossIns holds when that
		// list arrives.
		if (isFromBossList)
		{
			getBossInsInfo();
		}
		else
		{
			StatusAccessor.Status.BossStatus.SelectedBossRBID = StatusAccessor.Status.BossStatus.GetCurrentBoss().BossRBID;
            StatusAccessor.Status.BossStatus.TargetBossIns = null;
            BossManager.Instance.GetBossInsList(StatusAccessor.Status.BossStatus.GetCurrentBoss().BossRBID, onGotBossInsList);
		}
	}

	public void OnGotNextBossPhaseTower()
	{
		NetLog.Log.d("BossDetail.OnGotNextBossPhaseTower()");

		// In tower mode onGotBossInsInfo dereferences TargetBossIns, so it must already be set, as
		// the APITowerGetStatus branch of APIEventHandler does.
		StatusAccessor.Status.BossStatus.SelectedBossRBID = APITowerGetStatus.TowerBossId;
		onGotBossInsInfo();
	}

	private void OnStaminaRecover()
	{
		// Keeps the motenashi button's enabled state in step with stamina as the timer refills it.
		redrawMotenashiAndGetRewardButton();
	}

	private void onGotBossInsList()
	{
		NetLog.Log.d("BossDetail.onGotBossInsList !!!");
		getBossInsInfo();
	}

	private void getBossInsInfo()
	{
		NetLog.Log.d("BossDetail.getBossInsInfo");

		// Blocks input during the request; APIEventHandler hides the blocker as soon as any reply
		// arrives.
		Disabler.Show(true, true);

		// 個別ボス情報を取得する
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		if (itemBossIns != null)
		{
			// The reply lands in the APIBossBossInsInfo branch of APIEventHandler, which fills the
			// instance and calls onGotBossInsInfo.
			APIBossBossInsInfo.Exec(this, itemBossIns.EncRId, itemBossIns.RBInsId);
		}
		else
		{
			// 多分来ない
			RamenPacket packet = new RamenPacket(string.Empty);
			packet.SetValue("isclosedbossdetail", string.Empty);
			packet.SetValue("returnfrombosswithkill", true);
			this.RemoveSelf(packet);
			Loader.Instance.Main.GetComponent<Main>().BossWasKilled(false);
			MessageDialog.ShowMessage("SPゲストは既にお帰りの時間です");
		}
	}

	/// <summary>
	/// Final step of every load path: draws the details, redraws stamina, allows closing, then
	/// removes the transition.
	/// </summary>
	private void onGotBossInsInfo()
	{
		initializeBossDetail();
		redrawStaminaUnit();
		closeButton.isEnabled = true;
		
		Transition.Hide(null, 0);
	}

	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d("BossList.APIEventHandler(", iSuccess, iSender, ")");
		// Hidden before dispatch so every branch starts unblocked; branches that chain another
		// request show the blocker again.
		Disabler.Hide();
		if (iSuccess)
		{
			// An attack reply moves on to BossStage, the same as returning with didbossattack.
			if (iSender is APIBossAttack)
			{
			    OnAttacked();
			}
			else if (iSender is APIBossHealStamina)
			{
				NetLog.Log.d("新にんにく数(APIBossHealStamina) > ", APIBossHealStamina.Num);
				// The heal reply carries the new garlic count and stamina values. They are copied
				// into MyStatus and the timer is restarted from the next-add time before the
				// redraw.
				StatusAccessor.Status.MyStatus.GarlicNum = APIBossHealStamina.Num;
				StatusAccessor.Status.MyStatus.Stamina = APIBossHealStamina.Stamina;
				StatusAccessor.Status.MyStatus.MaxStamina = APIBossHealStamina.MaxStamina;
				StatusAccessor.Status.MyStatus.NextStaminaAddTime = APIBossHealStamina.NextStaminaAddTime;
				StaminaTimer.Instance.ResetTimer(APIBossHealStamina.NextStaminaAddTime);
				redrawStaminaUnit();
				redrawMotenashiAndGetRewardButton();
				SoundManager.PlaySE("se25");
			}
			else if (iSender is APIBossBossInsInfo)
			{
				NetLog.Log.d("新にんにく数(APIBossBossInsInfo) > ", APIBossHealStamina.Num);
				StatusAccessor.Status.MyStatus.GarlicNum = APIBossBossInsInfo.GarlicNum;
				// TargetBossIns is taken as non-null here because getBossInsInfo sends this
				// request only when it is set.
				StatusAccessor.Status.BossStatus.TargetBossIns.SetBossInsInfo();
				onGotBossInsInfo();
			}
			else if (iSender is APIBossCoopReq)
			{
				// Updates the coop-request state, then redraws the attacker list and the ouen
				// button, which reads IsCoopReq.
				BossManager.Instance.CheckCoopReqResponse(iSender, iSuccess);
				redrawAttackUsers();
				initializeOuenButton();
			}
			else if (iSender is APILaborAllLaborInfoWithSkill)
			{
				// First half of the motenashi chain: labor info is followed by worker info, and
				// only then is the editor scene pushed.
				Disabler.Show(true, true);
				APILaborWorkerInfoAll.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
			}
			else if (iSender is APILaborWorkerInfoAll)
			{
				// All three work slots are rebuilt before RamenEditorMotenashi opens.
				StatusAccessor.Status.MyStatus.LaborWorkSlot.SetUpItems();
				StatusAccessor.Status.MyStatus.SpLaborWorkSlot.SetUpItems();
                StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.SetUpItems();
                Loader.Instance.PushScene("RamenEditorMotenashi", new RamenPacket(string.Empty));
			}
			else if (iSender is APITowerGetStatus)
			{
				// Tower instances are built locally from status fields: never own, phase 1, and no
				// win, entry or prize flags. EscapeDate is -1, so the countdown label never shows.
				ItemBossIns itemBossIns = new ItemBossIns(new APIBossBossInsList.EncountItem
				{
					IsOwn = false,
					RBCRId = APITowerGetStatus.TowerBossId,
					RBInsId = APITowerGetStatus.BossInsId,
					RBName = APITowerGetStatus.BossName,
					Phase = 1,
					Attribute = APITowerGetStatus.Attribute,
					RBLevel = APITowerGetStatus.BossLevel,
					Mnzk = APITowerGetStatus.Manzk,
					MaxMnzk = APITowerGetStatus.MaxManzk,
					EncountDate = APITowerGetStatus.EncountLong,
					EscapeDate = -1,
					IsWin = false,
					IsEnt = false,
					IsRecvPrize = false
				});
				StatusAccessor.Status.BossStatus.TargetBossIns = itemBossIns;

				// Without an encounter the scene closes and asks for RamenTower through
				// key_push_scene_name; with one, initialize(false) redraws in tower mode.
				if (!APITowerGetStatus.IsEncounter)
				{
					RamenPacket packet = new RamenPacket(string.Empty);
					packet.SetValue("key_push_scene_name", "RamenTower");
					RemoveSelf(packet);
				}
				else
				{
					initialize(false);
				}
			}
		}
		else
		{
			// On failure only a coop request is processed; for every other failed call, the
			// handler just hides the blocker.
			if (iSender is APIBossCoopReq)
			{
				// エラーでも存在チェックはする
				BossManager.Instance.CheckCoopReqResponse(iSender, iSuccess);
			}
		}
	}

	/// <summary>
	/// Pushes BossStage with an empty packet; it is reached from an attack reply and from attack
	/// returns in OnPopScene.
	/// </summary>
	private void OnAttacked()
	{
		NetLog.Log.d("BossDetail.OnAttacked 攻撃OK!!!");

		RamenPacket packet = new RamenPacket(string.Empty);
		Loader.Instance.PushScene("BossStage", packet);
	}

	public void redrawStaminaUnit()
	{
		// The StaminaUnit is looked up by name on each call rather than cached.
		SGUtils.FindRecursive(this.gameObject, "StaminaUnit").GetComponent<StaminaUnit>().RedrawStamina();
	}

	/// <summary>
	/// Exactly one of three buttons is shown. Motenashi shows while the boss is alive and is
	/// enabled only with stamina above 0. Get-prize shows once it has ended with IsEnt set and the
	/// prize not yet taken. Manpuku gacha covers every other case, so IsEnt with IsRecvPrize both
	/// true lands on gacha.
	/// </summary>
	private void redrawMotenashiAndGetRewardButton()
	{
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		if (itemBossIns == null)
		{
			// ここに来たらおかしい。
			NetLog.Log.d("BossDetail.redrawMotenashiAndGetRewardButton Error TargetBossIns null !!!");
			return;
		}
		bool isEnabledReceivePrize = getIsEnableReceivePrize();
		if (itemBossIns.GetIsAlive())
		{
			motenashiButton.gameObject.SetActive(true);
			getPrizeButton.gameObject.SetActive(false);
			manpukuGachaButton.gameObject.SetActive(false);
			motenashiButton.isEnabled = (StatusAccessor.Status.MyStatus.Stamina > 0);
		}
		else if (isEnabledReceivePrize)
		{
			motenashiButton.gameObject.SetActive(false);
			getPrizeButton.gameObject.SetActive(true);
			manpukuGachaButton.gameObject.SetActive(false);

			getPrizeButton.GetComponent<SGButton>().isEnabled = true;
		}
		else
		{
			motenashiButton.gameObject.SetActive(false);
			getPrizeButton.gameObject.SetActive(false);
			manpukuGachaButton.gameObject.SetActive(true);
		}

		// initializeFirstAttackZero has no null check of its own and relies on the one above.
		initializeFirstAttackZero();
		initializeOuenButton();
	}

	private void initializeFirstAttackZero()
	{
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		GameObject gameObject = SGUtils.FindRecursive(this.gameObject, "GameObject_FirstAttackZero");
		// The badge needs the server flag rb_ena_first_attack_zero and normal mode. It then shows
		// only for a live boss owned by someone else that the player has not attacked yet, while
		// stamina remains.
		if (StatusAccessor.Status.ServerStatus.GetBool("rb_ena_first_attack_zero", false) && !BossManager.Instance.IsTower)
		{
			bool enabled = (itemBossIns.GetIsAlive() && !itemBossIns.IsOwn && itemBossIns.GetTotalMyAttackCount() == 0 && StatusAccessor.Status.MyStatus.Stamina > 0);
			gameObject.SetActive(enabled);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private void initializeOuenButton()
	{
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		if (itemBossIns == null)
		{
			// ここに来たらおかしい。
			NetLog.Log.d("BossDetail.initializeOuenButton Error TargetBossIns null !!!");
			return;
		}
		// In normal mode there are three outcomes. After a self attack with no pending coop
		// request, the button shows and is enabled only while the boss is alive and time remains.
		// With a pending request it is hidden. Before any self attack it shows disabled. In tower
		// mode every branch hides it.
		if (itemBossIns.GetIsSelfAttacked() && !BossManager.Instance.IsTower)
		{
			if (!itemBossIns.IsCoopReq)
			{
				if (itemBossIns.GetIsAlive())
				{
					ouenButton.gameObject.SetActive(!BossManager.Instance.IsTower);
					ouenButton.isEnabled = getIsExistLeftTime();
				}
				else
				{
					ouenButton.gameObject.SetActive(!BossManager.Instance.IsTower);
					ouenButton.isEnabled = false;
				}
			}
			else
			{
				ouenButton.gameObject.SetActive(false);
			}
		}
		else
		{
			ouenButton.gameObject.SetActive(!BossManager.Instance.IsTower);
			ouenButton.isEnabled = false;
		}
	}

	private void initializeBossDetail()
	{
		// Both branches run the same layout and differ in where the name, avatar id and favourite
		// items come from; tower mode also hides the finder slot and skips the attacker list.
		if (!BossManager.Instance.IsTower)
		{
			ItemBoss itemBoss = StatusAccessor.Status.BossStatus.GetSelectedBoss();
			ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
			bossNameLabel.text = StatusAccessor.Status.BossStatus.GetBossName(itemBoss, itemBossIns);
			NetLog.Log.d("BossDetail.initializeBossDetail BossAttribute SpriteName:", "kyo_attribute_b" + itemBossIns.Attribute, "orgName:", bossAttribute.GetComponent<UISprite>().spriteName);
			// The attribute sprite name is the fixed prefix with the attribute appended.
			bossAttribute.GetComponent<UISprite>().spriteName = "kyo_attribute_b" + itemBossIns.Attribute;
			string id = StatusAccessor.Status.BossStatus.GetResourceName(itemBoss, itemBossIns);
			GameObject attachObj = SGUtils.FindRecursive(this.gameObject, "AttachAvatar");
			Root root = attachObj.GetComponent<Root>();
			root.Sorting = true;
			// The previous avatar clip is removed first, so a reload does not leave two avatars
			// under AttachAvatar.
			if (bossAvatar != null)
			{
				bossAvatar.AvatarClip.Remove(true);
			}
			NetLog.Log.d("BossDetail.initializeBossDetail Name:", bossNameLabel.text, "Attribute:", itemBossIns.Attribute, "id:", id);
			NetLog.Log.d("BossDetail.initializeBossDetail BossID:", id, "phase:", itemBossIns.Phase);
			// The avatar loads through a callback; the face and standing pose are set only when
			// loading succeeds.
			bossAvatar = AvatarBuilder.GetBossAvatar(root, id, new Avatar.OnReady((Avatar iAvatar, bool iSuccess) =>
			                                                                      {
				if (iSuccess) {
					iAvatar.SetFace("R");
					iAvatar.SetActDir("STAND", "F");
				}
			}), 1.4f);
			NetLog.Log.d("BossDetail.initializeBossDetail ManzokuBar");
			GameObject bar = SGUtils.FindRecursive(this.gameObject, "ManzokuBar").gameObject;
			// The bar is hidden at zero; otherwise its x scale is the stored full width times
			// GetManzokuPer.
			bar.SetActive(itemBossIns.GetManzokuPer() > 0);
			if (itemBossIns.GetManzokuPer() > 0)
			{
				bar.transform.localScale = new Vector3(manzokuBarW * itemBossIns.GetManzokuPer(), bar.transform.localScale.y, bar.transform.localScale.z);
			}
			NetLog.Log.d("BossDetail.initializeBossDetail ManpukuPt");
			UILabel manpukuLabel = SGUtils.FindRecursive(this.gameObject, "Label_ManpukuPt").gameObject.GetComponent<UILabel>();
			manpukuLabel.text = itemBossIns.Mnzk.ToString() + " / " + itemBossIns.MaxMnzk.ToString();
			NetLog.Log.d("BossDetail.initializeBossDetail Level");
			UILabel levelLabel = SGUtils.FindRecursive(this.gameObject, "Label_BossLevel").gameObject.GetComponent<UILabel>();
			levelLabel.text = itemBossIns.RBLevel.ToString();
			NetLog.Log.d("BossDetail.initializeBossDetail LeftTime");
			showBossInsListLeftTime();
			NetLog.Log.d("BossDetail.initializeBossDetail FavFoodUnit");
			favFoodUnit = SGUtils.FindRecursive(this.gameObject, "FavFoodUnit");
			// Favourite foods and labors come from the boss definition for the instance's current
			// phase.
			APIBossBossList.BossPhase selectedPhase = itemBoss.GetPhase(itemBossIns.Phase);
			GameObject favFoodItems = favFoodUnit.transform.FindChild("AttachFavFoodItems").gameObject;
			// Old children are destroyed first, so repeated loads rebuild the grid instead of
			// adding to it.
			SGUtils.DestroyChildren(favFoodItems);
			int favFoodNum = selectedPhase.FavoriteFoods.Length;
			for (int i = 0; i < favFoodNum; i++)
			{
				APIBossBossList.EffectItem effectItem = selectedPhase.FavoriteFoods[i];
				GameObject item = (GameObject.Instantiate(this.ViewItemUnitBonus, new Vector3(0, 0, 0), Quaternion.identity) as GameObject);
				item.transform.parent = favFoodItems.transform;
				// The grid has 4 columns 170 apart, with rows 200 apart going down: the sixth item
				// (i = 5) sits in column 1, row 1, at (170, -200).
				int localX = i % VIEW_ITEM_FAVITEM_COUNT_X;
				int localY = Mathf.FloorToInt(i / VIEW_ITEM_FAVITEM_COUNT_X);
				item.transform.localPosition = new Vector3(VIEW_ITEM_FAVITEM_X + localX * VIEW_ITEM_FAVITEM_OFFSETX, VIEW_ITEM_FAVITEM_Y - localY * VIEW_ITEM_FAVITEM_OFFSETY, 0);
				item.transform.localScale = Vector3.one;
				ViewItemUnitBonus viewItem = item.GetComponent<ViewItemUnitBonus>();
				viewItem.initialize(true, effectItem.TypeId, effectItem.ItemId, effectItem.MUI);
			}
			// Rows used: 5 items give 4 / 4 + 1 = 2 rows and a height of 400. With 0 items, -1 / 4
			// is 0 in integer division, so one row of 200 is still reserved.
			int favFoodLineNum = (Mathf.FloorToInt((favFoodNum - 1) / VIEW_ITEM_FAVITEM_COUNT_X) + 1);
			int favFoodH = favFoodLineNum * (int)VIEW_ITEM_FAVITEM_OFFSETY;
			GameObject favFoodBase = SGUtils.FindRecursive(this.gameObject, "FavFoodBase");
			favFoodBase.transform.localScale = new Vector3(favFoodBase.transform.localScale.x, favFoodH, 1);
			NetLog.Log.d("BossDetail.initializeBossDetail FavLaborUnit");
			favLaborUnit = SGUtils.FindRecursive(this.gameObject, "FavLaborUnit");
			// The labor block moves down by the food rows beyond the first: 2 food rows give diff
			// 200 and y = -463 - 200 = -663.
			float diff = favFoodH - VIEW_ITEM_FAVITEM_OFFSETY;
			favLaborUnit.transform.localPosition = new Vector3(0, FAV_LAVOR_UNIT_Y - diff, 0);
			GameObject favLaborItems = favLaborUnit.transform.FindChild("AttachFavLaborItems").gameObject;
			SGUtils.DestroyChildren(favLaborItems);
			int favLaborNum = selectedPhase.FavoriteLabors.Length;
			for (int i = 0; i < favLaborNum; i++)
			{
				APIBossBossList.EffectItem effectItem = selectedPhase.FavoriteLabors[i];
				GameObject item = (GameObject.Instantiate(this.ViewItemUnitBonus, new Vector3(0, 0, 0), Quaternion.identity) as GameObject);
				item.transform.parent = favLaborItems.transform;
				int localX = i % VIEW_ITEM_FAVITEM_COUNT_X;
				int localY = Mathf.FloorToInt(i / VIEW_ITEM_FAVITEM_COUNT_X);
				item.transform.localPosition = new Vector3(VIEW_ITEM_FAVITEM_X + localX * VIEW_ITEM_FAVITEM_OFFSETX, VIEW_ITEM_FAVITEM_Y - localY * VIEW_ITEM_FAVITEM_OFFSETY, 0);
				item.transform.localScale = Vector3.one;
				ViewItemUnitBonus viewItem = item.GetComponent<ViewItemUnitBonus>();
				viewItem.initialize(false, effectItem.TypeId, effectItem.ItemId, effectItem.MUI);
			}
			int favLaborLineNum = (Mathf.FloorToInt((favLaborNum - 1) / VIEW_ITEM_FAVITEM_COUNT_X) + 1);
			int favLaborH = favLaborLineNum * (int)VIEW_ITEM_FAVITEM_OFFSETY;
			GameObject favLaborBase = SGUtils.FindRecursive(this.gameObject, "FavLaborBase");
			favLaborBase.transform.localScale = new Vector3(favLaborBase.transform.localScale.x, favLaborH, 1);
			bottomUnit = SGUtils.FindRecursive(this.gameObject, "BottomUnit");
			// The bottom unit shifts by the extra rows of both blocks: 2 food rows and 1 labor row
			// give diff2 = 200 + 0, so y = -200.
			float diff2 = diff + (favLaborH - VIEW_ITEM_FAVITEM_OFFSETY);
			bottomUnit.transform.localPosition = new Vector3(0, 0 - diff2, 0);
			// もっとも強い人
			GameObject strongestFinder = SGUtils.FindRecursive(this.gameObject, "Finder");
			// Entry 0 of AttackInfoList fills the finder slot; redrawAttackUsers lists the rest
			// from index 1.
			if (itemBossIns.AttackInfoList.Count > 0)
			{
				strongestFinder.SetActive(true);
				ViewItemAttackUser viewItem = strongestFinder.GetComponent<ViewItemAttackUser>();
				ItemAttackInfo itemAttakcInfo = itemBossIns.AttackInfoList[0];
				viewItem.initialize(itemAttakcInfo);
			}
			else
			{
				strongestFinder.SetActive(false);
			}
			redrawAttackUsers();
			redrawMotenashiAndGetRewardButton();
		}
		else
		{
			ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
			bossNameLabel.text = itemBossIns.RBName;
			bossAttribute.GetComponent<UISprite>().spriteName = "kyo_attribute_b" + itemBossIns.Attribute;
			// The tower avatar id is the boss id plus the phase, which the APITowerGetStatus
			// branch sets to 1, so the id ends in _1.
			string id = itemBossIns.RBCRId + "_" + itemBossIns.Phase;
			GameObject attachObj = SGUtils.FindRecursive(this.gameObject, "AttachAvatar");
			Root root = attachObj.GetComponent<Root>();
			root.Sorting = true;
			if (bossAvatar != null)
			{
				bossAvatar.AvatarClip.Remove(true);
			}
			NetLog.Log.d("BossDetail.initializeBossDetail Name:", bossNameLabel.text, "Attribute:", itemBossIns.Attribute, "id:", id);

			NetLog.Log.d("BossDetail.initializeBossDetail BossID:", id, "phase:", itemBossIns.Phase);
			bossAvatar = AvatarBuilder.GetBossAvatar(root, id, new Avatar.OnReady((Avatar iAvatar, bool iSuccess) =>
			                                       {
				if (iSuccess) {
					iAvatar.SetFace("R");
					iAvatar.SetActDir("STAND", "F");
				}
			}), 1.4f);
			NetLog.Log.d("BossDetail.initializeBossDetail ManzokuBar", itemBossIns.GetManzokuPer());
			GameObject bar = SGUtils.FindRecursive(this.gameObject, "ManzokuBar").gameObject;
			bar.SetActive(itemBossIns.GetManzokuPer() > 0);
			if (itemBossIns.GetManzokuPer() > 0)
			{
				bar.transform.localScale = new Vector3(manzokuBarW * itemBossIns.GetManzokuPer(), bar.transform.localScale.y, bar.transform.localScale.z);
			}
			NetLog.Log.d("BossDetail.initializeBossDetail ManpukuPt", itemBossIns.Mnzk.ToString(), itemBossIns.MaxMnzk.ToString());
			UILabel manpukuLabel = SGUtils.FindRecursive(this.gameObject, "Label_ManpukuPt").gameObject.GetComponent<UILabel>();
			manpukuLabel.text = itemBossIns.Mnzk.ToString() + " / " + itemBossIns.MaxMnzk.ToString();
			NetLog.Log.d("BossDetail.initializeBossDetail Level", itemBossIns.RBLevel.ToString());
			UILabel levelLabel = SGUtils.FindRecursive(this.gameObject, "Label_BossLevel").gameObject.GetComponent<UILabel>();
			levelLabel.text = itemBossIns.RBLevel.ToString();
			NetLog.Log.d("BossDetail.initializeBossDetail LeftTime");
			showBossInsListLeftTime();
			NetLog.Log.d("BossDetail.initializeBossDetail FavFoodUnit");
			favFoodUnit = SGUtils.FindRecursive(this.gameObject, "FavFoodUnit");
			GameObject favFoodItems = favFoodUnit.transform.FindChild("AttachFavFoodItems").gameObject;
			SGUtils.DestroyChildren(favFoodItems);

			// Type ids are compared as strings against the APITowerGetStatus entries; the result
			// keeps the server's order, not the order of this list.
			List<string> favFoodItemTypes = new List<string>();
			favFoodItemTypes.Add("3");
			favFoodItemTypes.Add("1");
			favFoodItemTypes.Add("4");
			favFoodItemTypes.Add("2");
			APITowerGetStatus.EffectItem[] favFoodEffectItems = GetEffectItems(favFoodItemTypes);
			for (int i=0; i<favFoodEffectItems.Length; ++i)
			{
				var effectItem = favFoodEffectItems[i];
				GameObject item = (GameObject.Instantiate(this.ViewItemUnitBonus, new Vector3(0, 0, 0), Quaternion.identity) as GameObject);
				item.transform.parent = favFoodItems.transform;
				int localX = i % VIEW_ITEM_FAVITEM_COUNT_X;
				int localY = Mathf.FloorToInt(i / VIEW_ITEM_FAVITEM_COUNT_X);
				item.transform.localPosition = new Vector3(VIEW_ITEM_FAVITEM_X + localX * VIEW_ITEM_FAVITEM_OFFSETX, VIEW_ITEM_FAVITEM_Y - localY * VIEW_ITEM_FAVITEM_OFFSETY, 0);
				item.transform.localScale = Vector3.one;
				ViewItemUnitBonus viewItem = item.GetComponent<ViewItemUnitBonus>();
				viewItem.initialize(true, effectItem.TypeId, effectItem.ItemId, effectItem.Mul);
			}
			int favFoodLineNum = (Mathf.FloorToInt((favFoodEffectItems.Length - 1) / VIEW_ITEM_FAVITEM_COUNT_X) + 1);
			int favFoodH = favFoodLineNum * (int)VIEW_ITEM_FAVITEM_OFFSETY;
			GameObject favFoodBase = SGUtils.FindRecursive(this.gameObject, "FavFoodBase");
			favFoodBase.transform.localScale = new Vector3(favFoodBase.transform.localScale.x, favFoodH, 1);
			NetLog.Log.d("BossDetail.initializeBossDetail FavLaborUnit");
			favLaborUnit = SGUtils.FindRecursive(this.gameObject, "FavLaborUnit");
			float diff = favFoodH - VIEW_ITEM_FAVITEM_OFFSETY;
			favLaborUnit.transform.localPosition = new Vector3(0, FAV_LAVOR_UNIT_Y - diff, 0);
			GameObject favLaborItems = favLaborUnit.transform.FindChild("AttachFavLaborItems").gameObject;
			SGUtils.DestroyChildren(favLaborItems);

			List<string> favLaborItemTypes = new List<string>();
			favLaborItemTypes.Add("6");
			APITowerGetStatus.EffectItem[] favLaborEffectItems = GetEffectItems(favLaborItemTypes);
			for (int i=0; i<favLaborEffectItems.Length; ++i)
			{
				var effectItem = favLaborEffectItems[i];
				GameObject item = (GameObject.Instantiate(this.ViewItemUnitBonus, new Vector3(0, 0, 0), Quaternion.identity) as GameObject);
				item.transform.parent = favLaborItems.transform;
				int localX = i % VIEW_ITEM_FAVITEM_COUNT_X;
				int localY = Mathf.FloorToInt(i / VIEW_ITEM_FAVITEM_COUNT_X);
				item.transform.localPosition = new Vector3(VIEW_ITEM_FAVITEM_X + localX * VIEW_ITEM_FAVITEM_OFFSETX, VIEW_ITEM_FAVITEM_Y - localY * VIEW_ITEM_FAVITEM_OFFSETY, 0);
				item.transform.localScale = Vector3.one;
				ViewItemUnitBonus viewItem = item.GetComponent<ViewItemUnitBonus>();
				viewItem.initialize(false, effectItem.TypeId, effectItem.ItemId, effectItem.Mul);
			}
			int favLaborLineNum = (Mathf.FloorToInt((favLaborEffectItems.Length - 1) / VIEW_ITEM_FAVITEM_COUNT_X) + 1);
			int favLaborH = favLaborLineNum * (int)VIEW_ITEM_FAVITEM_OFFSETY;
			GameObject favLaborBase = SGUtils.FindRecursive(this.gameObject, "FavLaborBase");
			favLaborBase.transform.localScale = new Vector3(favLaborBase.transform.localScale.x, favLaborH, 1);
			bottomUnit = SGUtils.FindRecursive(this.gameObject, "BottomUnit");
			float diff2 = diff + (favLaborH - VIEW_ITEM_FAVITEM_OFFSETY);
			bottomUnit.transform.localPosition = new Vector3(0, 0 - diff2, 0);
			// とりあえず消す。
			GameObject strongestFinder = SGUtils.FindRecursive(this.gameObject, "Finder");
			// Tower mode has no finder entry here, so the slot is hidden and redrawAttackUsers is
			// not called.
			strongestFinder.SetActive(false);
			redrawMotenashiAndGetRewardButton();
		}
	}



	/// <summary>
	/// Counts the status effect items whose TypeId matches any listed type. The break keeps a type
	/// listed twice from counting one item twice, so the count matches what GetEffectItems fills.
	/// </summary>
	private int GetEffectItemNum(List<string> iTypes)
	{
		int count = 0;
		for (int i=0; i<APITowerGetStatus.EffectItemNum; ++i)
		{
			for (int j=0; j<iTypes.Count; ++j)
			{
				if (APITowerGetStatus.EffectItems[i].TypeId == iTypes[j])
				{
					++count;
					break;
				}
			}
		}
		return count;
	}
	
	/// <summary>
	/// Two passes: the first sizes the array with GetEffectItemNum, and the second fills it by the
	/// same rule, so count ends equal to num. Example: entries with types 1, 6 and 3, with types
	/// {3, 1}, give [type 1, type 3].
	/// </summary>
	private APITowerGetStatus.EffectItem[] GetEffectItems(List<string> iTypes)
	{
		int num = GetEffectItemNum(iTypes);
		APITowerGetStatus.EffectItem[] items = new APITowerGetStatus.EffectItem[num];
		int count = 0;
		for (int i=0; i<APITowerGetStatus.EffectItemNum; ++i)
		{
			for (int j=0; j<iTypes.Count; ++j)
			{
				if (APITowerGetStatus.EffectItems[i].TypeId == iTypes[j])
				{
					items[count++] = APITowerGetStatus.EffectItems[i];
					break;
				}
			}
		}
		return items;
	}



	/// <summary>
	/// Lists every attacker after the first, from scratch on each call, stacked 200 apart downward
	/// from y 0: index 1 at 0 and index 3 at -400.
	/// </summary>
	private void redrawAttackUsers()
	{
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		if (itemBossIns == null)
		{
			// 召喚した後もてなす画面戻ってくる時にここに来る
			return;
		}
		GameObject attachUsers = SGUtils.FindRecursive(this.gameObject, "Attach_Users");
		SGUtils.DestroyChildren(attachUsers);
		for (var i = 1; i < itemBossIns.AttackInfoList.Count; ++i)
		{
			ItemAttackInfo itemAttakcInfo = itemBossIns.AttackInfoList[i];
			GameObject item = GameObject.Instantiate(this.ViewItemAttackUser, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
			item.transform.parent = attachUsers.transform;
			item.transform.localPosition = new Vector3(0, -(i-1) * VIEW_ITEM_ATTACKUSER_OFFSETY, 0);
			item.transform.localScale = Vector3.one;
			// Adds a fresh ViewItemAttackUser to each clone rather than fetching one from the
			// prefab.
			ViewItemAttackUser viewItem = item.AddComponent<ViewItemAttackUser>();
			viewItem.initialize(itemAttakcInfo);
		}
	}

	#endregion

	#region GUI event handler

	/// <summary>
	/// isclosedbossdetail is always sent; returnfrombosswithkill is added when isGotRewardWithOwn
	/// was set by a reward or an error return.
	/// </summary>
	private void OnClickCloseButton()
	{
		if (!isBusy)
		{
			RamenPacket packet = new RamenPacket(string.Empty);
			packet.SetValue("isclosedbossdetail", string.Empty);
			if (isGotRewardWithOwn)
			{
				packet.SetValue("returnfrombosswithkill", true);
			}
		    this.RemoveSelf(packet);
		}
	}

	private bool getIsExistLeftTime()
	{
		long now = APIBase.GetEpochMillsAdjustServer();

		
		// EscapeDate and the server-adjusted now are both epoch milliseconds, and any positive
		// remainder counts as time left; TargetBossIns must be set.
		return (StatusAccessor.Status.BossStatus.TargetBossIns.EscapeDate - now) > 0;
	}

	private void showBossInsListLeftTime()
	{
		if (leftTimeLabel != null && endLabel != null && StatusAccessor.Status.BossStatus.TargetBossIns != null)
		{
			long now = APIBase.GetEpochMillsAdjustServer();
			long diffTime = StatusAccessor.Status.BossStatus.TargetBossIns.EscapeDate - now;
			// The boss counts as ended when time is up or it is no longer alive; the end label is
			// shown only in normal mode.
			if (diffTime <= 0 || !(StatusAccessor.Status.BossStatus.TargetBossIns.GetIsAlive()))
			{	// 終了
				leftTimeLabel.gameObject.SetActive(false);
				endLabel.gameObject.SetActive(!BossManager.Instance.IsTower);
			}
			else
			{	// 期限内
				// Milliseconds are truncated to whole seconds: 90,999 ms left shows as 90 seconds.
				long diffTimeInSeconds = diffTime / 1000;
			    string timeString = SGUtils.getTimeStringBySeconds(diffTimeInSeconds, false, false, true);
				leftTimeLabel.text = "あと\n" + timeString + "!";
				leftTimeLabel.gameObject.SetActive(true);
				endLabel.gameObject.SetActive(false);
			}
		}
	}

	private void OnClickOuenButton()
	{
		if (!isBusy)
		{
			// The reply is handled in the APIBossCoopReq branch of APIEventHandler, on success and
			// on failure alike.
			APIBossCoopReq.Exec(this, StatusAccessor.Status.BossStatus.TargetBossIns.RBInsId);
		}
	}
	
	private void OnClickMotenashiButton()
	{
		if (!isBusy)
		{
			// Ignored while a dialog is open. Normal mode checks SpLaborWorkSlot and starts the
			// labor-info chain in APIEventHandler; tower mode checks TowerLaborWorkSlot and opens
			// RamenEditorTowerBoss directly.
			if (!DialogManager.Instance.IsShow)
			{
				if (!BossManager.Instance.IsTower)
				{
					if (StatusAccessor.Status.MyStatus.SpLaborWorkSlot.Count > 0)
					{
						APILaborAllLaborInfoWithSkill.Exec(this, StatusAccessor.Status.MyStatus.ShopID);
					}
					else
					{
						MessageDialog.ShowMessage("バイトがいないので\nもてなせません");
					}
				}
				else
				{
                    if (StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.Count > 0)
					{
						Loader.Instance.PushScene("RamenEditorTowerBoss", new RamenPacket(string.Empty));
					}
					else
					{
						MessageDialog.ShowMessage("バイトがいないので\nもてなせません");
					}
				}
			}
		}
	}

	private void OnClickManpukuGachaButton()
	{
		NetLog.Log.d("OnClickManpukuGachaButton");
		if (isBusy)
		{
			return;
		}
		// Uses SelectedBossRBID, which OnGotNextBossPhase or OnGotNextBossPhaseTower set during
		// the load.
		BossManager.Instance.ShowManpukuGacha(StatusAccessor.Status.BossStatus.SelectedBossRBID);
	}
	
	private void OnClickGetPrizeButton()
	{
		if (isBusy)
		{
			return;
		}
		
		ItemBossIns itemBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
		// OnGotReward is passed as the callback that receives the own flag.
		BossManager.Instance.GetReward(itemBossIns, OnGotReward);
	}

	/// <summary>
	/// Disables the prize button against a second press and keeps iIsOwn for the kill flag in
	/// OnClickCloseButton.
	/// </summary>
	public void OnGotReward(bool iIsOwn)
	{
		if (isBusy)
		{
			return;
		}
		
		getPrizeButton.GetComponent<SGButton>().isEnabled = false;
		isGotRewardWithOwn = iIsOwn;
	}

	private void OnClickNinnikuButton()
	{
		// Only shows a confirmation; no isBusy check is made here.
		DialogNinnikuConfirm.Show();
	}
	
	public void useNinniku()
	{
		if (isBusy)
		{
			return;
		}
		Disabler.Show(true, true);
		// Requests a heal of one; the reply updates the garlic count, stamina and timer in
		// APIEventHandler.
		APIBossHealStamina.Exec(this, 1);
	}
	
	private void OnClickBuyNinnikuButton()
	{
		if (isBusy)
		{
			return;
		}
		// Loads the dialog prefab from Resources by name and hands the clone to DialogManager.
		GameObject gameObject = (GameObject.Instantiate(Resources.Load("GlobalDialogNinnikuGacha")) as GameObject);
		DialogManager.Instance.Show(null, gameObject);
	}

	#endregion
	
	
	#region prpperty

	private bool getIsEnableReceivePrize()
	{
		if (StatusAccessor.Status.BossStatus.TargetBossIns != null)
		{
			// True only for an instance with IsEnt set whose prize has not been received; false
			// when there is no target.
			return (StatusAccessor.Status.BossStatus.TargetBossIns.IsEnt && !StatusAccessor.Status.BossStatus.TargetBossIns.IsRecvPrize);
		}
		return false;
	}

	#endregion

	public override void PressBack()
	{
		// A back press closes with a null packet, so none of the close flags from
		// OnClickCloseButton are sent.
		if (!isBusy)
		{
			RemoveSelf(null);
		}
	}
	
	#region private member

	private UILabel leftTimeLabel;
	private UILabel endLabel;
	private GameObject favFoodUnit;
	private GameObject favLaborUnit;
	private GameObject bottomUnit;
	/// <summary>
	/// Unscaled ManzokuBar width captured in OnShowScene; it is the width at 100%.
	/// </summary>
	private float manzokuBarW;
	private UIButton motenashiButton;
	private UIButton getPrizeButton;
	private UIButton manpukuGachaButton;
	private Avatar bossAvatar;
	private UIButton ouenButton;
	/// <summary>
	/// Set by a reward received with own or by an error return, and read when closing.
	/// </summary>
	private bool isGotRewardWithOwn = false;
	/// <summary>
	/// Gates the handlers that check it; it is reset to false on show and on pop.
	/// </summary>
	private bool isBusy;
	private UILabel bossNameLabel;
	private GameObject bossAttribute;
	private SGButton closeButton;
	/// <summary>
	/// Chooses which path OnGotNextBossPhase takes.
	/// </summary>
	private bool isFromBossList = false;
	
	private const float VIEW_ITEM_FAVITEM_X = 0;
	private const float VIEW_ITEM_FAVITEM_Y = 0;
	/// <summary>
	/// Grid spacing for the favourite cells; OFFSETY is also the row height used to size the base
	/// panels.
	/// </summary>
	private const float VIEW_ITEM_FAVITEM_OFFSETX = 170;
	private const float VIEW_ITEM_FAVITEM_OFFSETY = 200;
	private const float VIEW_ITEM_ATTACKUSER_OFFSETY = 200;
	/// <summary>
	/// Columns per row in the favourite grids.
	/// </summary>
	private const int VIEW_ITEM_FAVITEM_COUNT_X = 4;
	/// <summary>
	/// Labor block y when the food grid takes a single row.
	/// </summary>
	private const float FAV_LAVOR_UNIT_Y = -463;
	private const float BOTTOM_UNIT_Y = 0;


	#endregion

    /// <summary>
    /// Set in Start and cleared in ClearStatus.
    /// </summary>
    public static BossDetail Instance;

    /// <summary>
    /// Prefabs cloned for the favourite cells and the attacker rows.
    /// </summary>
    public GameObject ViewItemUnitBonus;
    public GameObject ViewItemAttackUser;
}
