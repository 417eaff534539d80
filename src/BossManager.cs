/*
 * Runs the boss network requests for the boss screens and writes the results into
 * StatusAccessor.Status.BossStatus. Each public request shows the input blocker, stores the
 * caller's delegate in a single field, and starts an API call that reports back to
 * APIEventHandler. The handler hides the blocker, applies the result for that sender type, and
 * calls the stored delegate. Because each delegate field holds only the latest caller, a second
 * request of the same kind before the first reply replaces the earlier callback.
 */
using UnityEngine;

class BossManager : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
	// ******************
	// Constants & Defins
	// ******************
	public delegate void OnGotReward(bool iIsOwn);
	public delegate void OnGotBossInsList();
	public delegate void OnGotNextBossPhase();

	// ******************
	// Singleton
	// ******************
	public static readonly BossManager Instance = new BossManager();

	// ******************
	// Members
	// ******************
	bool initialized = false;
	
	// ブーストレイド用
	OnGotReward onGotReward = null;
	/// <summary>
	/// One slot per request kind. The reward callback is checked for null before use; the other two
	/// are called directly, so callers must always pass a delegate.
	/// </summary>
	OnGotBossInsList onGotBossInsList = null;
	OnGotNextBossPhase onGotNextBossPhase = null;
	
	/// <summary>
	/// The IsOwn of the last instance passed to GetReward. It is handed to onGotReward when the
	/// prize response arrives.
	/// </summary>
	bool isOwn;

	// ******************
	// Properties
	// ******************
	// 攻撃対象のスープカテゴリ
	public string AttackRamenSoupCategory { get; set; }
	
	// ラーメン塔でのボスバトルか
	public bool IsTower { get; set; }

	// アタック実行したか
	public bool IsAttacked { get; set; }

	// ******************
	// Methods
	// ******************
	public void Initialize()
	{
		// Only sets a flag. ClearStatus resets it, and nothing else here reads it.
		if (initialized == false)
		{
			initialized = true;
		}
	}
	
	public void ClearStatus()
	{
		initialized = false;
	}

	// ボス報酬ゲット
	public void GetReward(ItemBossIns targetBossIns, OnGotReward iOnGotReward)
	{
		onGotReward = iOnGotReward;
		
		// blocker on
		Disabler.Show(true);
		
		NetLog.Log.d("BossManager.GetReward", "EncRID:", targetBossIns.EncRId, "RBinsId:", targetBossIns.RBInsId);
		APIBossRecvPrize.Exec(this, targetBossIns.EncRId, targetBossIns.RBInsId);

		// The saved raid boss level is raised only by rewards from the player's own instances with
		// a higher level. Example: saved 30, own reward at level 60, so 60 is saved.
		if (targetBossIns.IsOwn == true &&
			targetBossIns.RBLevel > StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.RaidBossLv, 0))
		{
			StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.RaidBossLv, targetBossIns.RBLevel);
			StatusAccessor.Status.MyStatus.ClientData.Save();

			// The saved level falls in a bucket for cohort variable 1. Example: level 60 fails the
			// checks for 24 and 49 and matches the check for 74, so it reports "50～74".
			if (targetBossIns.RBLevel <= 24)
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "1～24");
			}
			else if (targetBossIns.RBLevel <= 49)
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "25～49");
			}
			else if (targetBossIns.RBLevel <= 74)
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "50～74");
			}
			else if (targetBossIns.RBLevel <= 99)
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "75～99");
			}
			else if (targetBossIns.RBLevel <= 149)
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "100～149");
			}
			else if (targetBossIns.RBLevel <= 199)
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "150～199");
			}
			else
			{
				TapjoyUnity.Tapjoy.SetUserCohortVariable(1, "200～");
			}
		}

		isOwn = targetBossIns.IsOwn;
	}

	// ボスエンカウント情報
	public void GetBossInsList(string iRBID, OnGotBossInsList iOnGotBossInsList)
	{
		// The caller must already have set the selected boss, because the response writes its
		// points to GetSelectedBoss().
		onGotBossInsList = iOnGotBossInsList;
		
		// blocker on
		Disabler.Show(true);
		
		APIBossBossInsList.Exec(this, iRBID);
	}

	// boss_phase取得
	public void GetNextBossPhase(OnGotNextBossPhase iOnGotNextBossPhase)
	{
		onGotNextBossPhase = iOnGotNextBossPhase;
		
		// blocker on
		Disabler.Show(true);
		
		APIBossGetNextBossPhase.Exec(this);
	}

	// ******************
	// API Handlers
	// ******************
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d("BossManager.APIEventHandler(", iSuccess, iSender, ")");
		
		// blocker off
		Disabler.Hide();
		
		if (iSuccess == true)
		{
			//---------------------------------
			// ボス討伐報酬
			//---------------------------------
			if (iSender is APIBossRecvPrize)
			{
				// Marks the prize received, shows the dialog and adds both normal and special
				// reward counts to the present box badge.
				StatusAccessor.Status.BossStatus.ReceivedPrize();

				// create dialog
				DialogBossReceivedPrize.Show();

				// update present count
				StatusAccessor.Status.MyStatus.PresentBoxCount += APIBossRecvPrize.RewardNum + APIBossRecvPrize.SpecialRewardNum;
				MainUI.UpdateBadges();

				// callback
				if (onGotReward != null)
				{
					onGotReward(isOwn);
				}
				
				return;
			}
			
			//---------------------------------
			// マンプクガチャ
			//---------------------------------
			if (iSender is APIGacha2GetGachaList)
			{
				StatusAccessor.Status.BossStatus.GachaList2.Clear();
				// Rebuilds GachaList2 from the response, then opens the gacha dialog, which reads
				// that list.
				for (int i = 0; i < APIGacha2GetGachaList.GachaNum; i++)
				{
					APIGacha2GetGachaList.GachaItem item = APIGacha2GetGachaList.GachaItems[i];
					ItemGacha2 itemGacha = new ItemGacha2(item);
					StatusAccessor.Status.BossStatus.GachaList2.Add(itemGacha);
				}
				
				showManpukuGacha();
				return;
			}

			//---------------------------------
			// ボスエンカウント一覧（ボスの詳細）
			//---------------------------------
			if (iSender is APIBossBossInsList)
			{
				// get instance count
				int count = APIBossBossInsList.EncountNum;
				NetLog.Log.d("BossManager ★★★ Boss Encount !!! ★★★", count);
				
				// get enc list
				StatusAccessor.Status.BossStatus.BossInsList.Clear();
				int num = 0; // 戦闘可能数計算用
				for (int i = 0; i < count; i++)
				{
					ItemBossIns item = new ItemBossIns(APIBossBossInsList.EncountItems[i]);
					StatusAccessor.Status.BossStatus.AddBossIns(item);
					// Counts instances the player neither owns nor has entered, and stores the
					// total as the remaining battle count. Example: 5 instances, 1 own, 2 entered,
					// so 2 remain.
					if (item.IsOwn == false && item.IsEnt == false)
					{
						num++;
					}
				}

				// 残戦闘可能回数
				StatusAccessor.Status.MyStatus.BossReqCount = num;

				// ParameterSet
				ItemBoss itemBoss = StatusAccessor.Status.BossStatus.GetSelectedBoss();
				itemBoss.GachaPoint  = APIBossBossInsList.GachaP;
				itemBoss.ManpukuPoint = APIBossBossInsList.ManpukuP;

				// Sets TargetBossIns only when it is empty: it becomes the player's shop instance,
				// if one exists, and an existing target is kept.
				if (StatusAccessor.Status.BossStatus.TargetBossIns == null)
				{
					ItemBossIns bossIns = StatusAccessor.Status.BossStatus.GetMyShopBossIns();
					if (bossIns != null)
					{
						StatusAccessor.Status.BossStatus.TargetBossIns = bossIns;
					}
				}
				
				onGotBossInsList();
				return;
			}

			//---------------------------------
			// next boss phase
			//---------------------------------
			if (iSender is APIBossGetNextBossPhase)
			{
				// Nothing is read from the phase response here. The callback alone tells the scene
				// to continue.
				onGotNextBossPhase();
				return;
			}
		}
	}

	// ************
	// Showers
	// ************
	// マンプクガチャ開始
	public void ShowManpukuGacha(string iBossRBID)
	{
		NetLog.Log.d("BossManager.ShowManpukuGacha", iBossRBID);
		
		// blocker on
		Disabler.Show(true);
		
		// The dialog opens later, from the response handler. The manpuku label below is refreshed
		// at once, before the response arrives.
		APIGacha2GetGachaList.Exec(this, 3, iBossRBID);
		
		// マンプク値更新
		if (BossList.Instance != null)
		{
			BossList.Instance.ShowManpukuPoint();
		}
	}

	public void CheckCoopReqResponse(APIBase iSender, bool iSuccess)
	{
		// On success, the stored target instance records one more coop request. That instance must
		// be set already.
		if (iSuccess == true)
		{
			ItemBossIns targetBossIns = StatusAccessor.Status.BossStatus.TargetBossIns;
			targetBossIns.AddCoopReq();
		}
		else
		{
			// Only these two result codes show a message. Any other failure is silent.
			switch (iSender.ResultCode)
			{
				case ServerError.ERROR_BOSS_FRIEND_NOT_FOUND:
					MessageDialog.ShowMessage("応援を呼ぶためのラーともが\n誰もいません。", null);
					break;
				case ServerError.ERROR_BOSS_ESCAPED:
					MessageDialog.ShowMessage("スペシャルゲストは既に帰ってしまいました。", null);
					break;
				default:
					break;
			}
		}
	}

	// マンプクグガチャ表示
	void showManpukuGacha()
	{
		NetLog.Log.d("BossManager.showManpukuGacha");
		
		// ダイアログ表示
		Object prefab = Resources.Load("DialogManpukuGacha");
		// If the prefab fails to load or instantiate, no dialog appears. The gacha list is still
		// updated.
		if (prefab != null)
		{
			GameObject contents = Object.Instantiate(prefab) as GameObject;
			if (contents != null)
			{
				// ダイアログ表示
				DialogManager.Instance.Show(null, contents, null);		
			}
		}
	}
}
