/*
 * Watches every API response through APIBase.OnApiCalledHook, decides from it whether a training
 * was cleared, then fetches and presents the cleared list. OnApiCalledHook reads a flag from the
 * response by reflection or from payment results, GetCleardList sends
 * APITrainingGetClearedSyugyoList with this object as handler, and APIEventHandler turns its
 * result into reward dialogs, present-box counts, badge updates and Tapjoy cohort values. Closing
 * the last dialog of each item sends APITrainingCheckClearedSyugyoList for it. While paused,
 * successful responses are queued and replayed on Resume; while isFirst_ is true a detected flag
 * is held but no request is sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class TrainingObserver : MonoBehaviour ,APIBase.IAPIBaseEventHandler{

	/// <summary>
	/// Set by the latest Awake, so the most recently woken observer is the one Instance returns.
	/// </summary>
	private static TrainingObserver instance_;
	/// <summary>
	/// While true, OnApiCalledHook records a detected flag but does not fetch the list; Clear sets
	/// it back to true and only the IsFirst setter can clear it.
	/// </summary>
	private bool	isFirst_;
	/// <summary>
	/// Once true, OnApiCalledHook skips detection until GetCleardList sends the request and resets
	/// it, or the TrainingFlag setter changes it.
	/// </summary>
	private bool	trainingFlag_;
	private bool	isPause_;
	/// <summary>
	/// Senders of successful responses that arrived while paused, in arrival order.
	/// </summary>
	private List<APIBase> Senders;

	
	void Awake(){
		instance_ = this;
		isPause_ = false;
		APIBase.OnApiCalledHook += OnApiCalledHook;
		Senders = new List<APIBase>();
	}

	void Start(){
		// Resets both flags, so after Start isFirst_ is true and no flag is pending.
		Clear();
	}

	public void Clear(){
		isFirst_ = true;     
		trainingFlag_ = false;
	}

	public static TrainingObserver Instance{
		get {
			return instance_;
		}
		
	}

	public void Pause(){
		if( isPause_ == false){
			isPause_ = true;
		}
	}
	public void Resume(){
		if( isPause_ == true){
			// The pause flag is cleared before replaying so the replayed calls are processed
			// instead of being queued again; each is replayed as a success, matching how only
			// successes were queued.
			isPause_ = false;
			for( int i = 0;i < Senders.Count; i++ ){
				OnApiCalledHook( Senders[i] ,true);
			}
			Senders.Clear();
		}
	}

	public void OnApiCalledHook(APIBase iSender, bool iSuccess){
		NetLog.Log.d("TrainingObserver OnApiCalledHook.");
		// Failed responses are dropped: they are neither queued during a pause nor inspected.
		if(!iSuccess){
			NetLog.Log.d("TrainingObserver failed.");
			return;
		}

		// Tower status is forwarded before the pause check, so it is handled at once even while
		// paused, and again on Resume since the sender is also queued.
		if( iSender is APITowerGetStatus ){
			TowerObserver.APIEventHandler(iSender);
		}

		if( isPause_ == true ){
			NetLog.Log.d("TrainingObserver Pause.");
			Senders.Add(iSender);
			return;
		}

		NetLog.Log.d("1 TrainingObserver trainingFlag_ = " + trainingFlag_);
		
		// Detection runs only while no flag is pending; the checks below stop at the first source
		// that yields true.
		if( trainingFlag_ == false ){

		NetLog.Log.d("TrainingObserver 1");
		// Responses expose the flag under different property names, so each name is tried in turn;
		// a missing property counts as false.
		trainingFlag_ = GetTrainingFlag(iSender,"TrainingFlag");
		NetLog.Log.d("TrainingObserver 2");
		if( trainingFlag_ == false )trainingFlag_ = GetTrainingFlag(iSender,"TrainingFlg");
		NetLog.Log.d("TrainingObserver 3");
			if( trainingFlag_ == false )trainingFlag_ = GetTrainingFlag(iSender,"IsEventOccured");
		NetLog.Log.d("TrainingObserver 4");
			if( trainingFlag_ == false )trainingFlag_ = GetTrainingFlag(iSender,"MissionResult");
		NetLog.Log.d("TrainingObserver 5");
			// Platform payment results are read from the static ResultDatas of
			// APIPlatformSaPayment, while commit transaction results come from the sender
			// instance.
			if( trainingFlag_ == false && iSender is APIPlatformSaPayment ){
				for(int j = 0, jmax = APIPlatformSaPayment.ResSize; j < jmax; ++j) {
					APIPlatformSaPayment.ResultData item = APIPlatformSaPayment.ResultDatas[j];
					if(item.TrainingFlg) {
						trainingFlag_ = true;
						break;
					}
				}
			}
		NetLog.Log.d("TrainingObserver 6");
			if( trainingFlag_ == false && iSender is APIPaymentCommitTransaction ){
				APIPaymentCommitTransaction SenderP = iSender as APIPaymentCommitTransaction;
			NetLog.Log.d("TrainingObserver 7");
				for(int i = 0, imax = SenderP.ResSize; i < imax; ++i) {
					APIPaymentCommitTransaction.Res item = SenderP.Ress[i];
					if(item.TrainingFlg) {
						trainingFlag_ = true;
						break;
					}
				}
			NetLog.Log.d("TrainingObserver 8");
			}
		
		NetLog.Log.d("2 TrainingObserver trainingFlag_ = " + trainingFlag_);

			NetLog.Log.d("TrainingObserver isFirst_ = " + isFirst_);
			
			// With isFirst_ still true the flag stays set, which also halts further detection,
			// until GetCleardList runs or the flag is reset.
			if( trainingFlag_ == true && isFirst_ == false ){
				GetCleardList();
			}
		}
	}

	/// <summary>
	/// GetProperty(string) finds public properties only; a found property must hold a bool, since
	/// the unboxing cast throws otherwise.
	/// </summary>
	private bool GetTrainingFlag(APIBase iSender,string propertyName){
		PropertyInfo info = iSender.GetType().GetProperty(propertyName);
		if(info == null ) return false;
		return (bool)info.GetValue(iSender,null);
	}

	public bool IsFirst{
		get { 
			return isFirst_; 
		}
		set{
			isFirst_ = value;
		}
	}

	public bool TrainingFlag{
		get { 
			return trainingFlag_; 
		}
		set {
			trainingFlag_ = value;
		}
	}
	/// <summary>
	/// Does nothing without a pending flag; the flag is cleared right after the request is sent, so
	/// the next matching response can start another round.
	/// </summary>
	public void GetCleardList()
	{
		if( trainingFlag_ == false ) return;
		APITrainingGetClearedSyugyoList.Exec(this);
		trainingFlag_ = false;
		return;
		
	}


	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// Failed responses are ignored, so nothing is shown and no check request is sent.
		if(!iSuccess) return;	
		
		if( iSender is APITrainingGetClearedSyugyoList ){
			GameObject dlg;
			
			MyStatus myStatus = StatusAccessor.Status.MyStatus;
			bool bTowerB = false;
			
			// The clear count rises once per non-empty response, however many items it lists.
			if(APITrainingGetClearedSyugyoList.ResultNum > 0) {
				StatusAccessor.Status.TrainingStatus.IncClearCount();
			}
			
			// dlg ends up holding the last dialog opened for this item, since each block below
			// overwrites it.
			for(int i = 0, imax = APITrainingGetClearedSyugyoList.ResultNum; i < imax; ++i) {
				dlg = null;
				
				APITrainingGetClearedSyugyoList.SyugyoItem syugyoItem = APITrainingGetClearedSyugyoList.SyugyoItems[i];
				
				if(syugyoItem.EntryTower) {
					bTowerB = true;
				}
				
				// Each cleared training gets its own dialog, one present-box increment with a
				// badge refresh, a bonus dialog keyed by item i and training j, and a mission
				// notification.
				for(int j = 0, jmax = syugyoItem.ClearTCount; j < jmax;++j) {
					APITrainingGetClearedSyugyoList.ClearTItem clearTItem = syugyoItem.ClearTItems[j];
					
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               clearTItem.TTypeId,
					                               clearTItem.TItemId,
					                               clearTItem.TCount,
					                               clearTItem.IsTItemNew,
					                               DialogTrainingClear.DialogType.SYUGYO_CLEAR,
					                               syugyoItem.SeqTitle,
					                               clearTItem.TrainingMesClear,
					                               clearTItem.TrainingId);
					
					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					// The first argument marks the reward kind: 0 for trainings here, 1 to 6 for
					// the six clear blocks below in order.
					DialogReceivedTrainingBonus.Show(0, i, j);
					
					Mission.Instance.ClearedTraining(clearTItem.TrainingId);
				}
				
				if(syugyoItem.IsPrefClear) {
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               syugyoItem.NomTypeId,
					                               syugyoItem.NomItemId,
					                               syugyoItem.NomCount,
					                               syugyoItem.IsNomItemNew,
					                               DialogTrainingClear.DialogType.NAMIMORI_CLEAR,
					                               string.Empty,
					                               syugyoItem.PrefMesClear,
					                               string.Empty);

					// The stored count is incremented and reported as cohort variable 2: exact
					// below 13, then in six-wide ranges, e.g. 12 gives "12", 13 and 18 give
					// "13～18", 20 gives "19～24" and 61 or more gives "61～".
					var nameMaoriClearCount = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.NamimoriClearCount, 0);
					nameMaoriClearCount++;
					if(nameMaoriClearCount < 13) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, nameMaoriClearCount.ToString());
					}else if(nameMaoriClearCount <= 18) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "13～18");
					}else if(nameMaoriClearCount <= 24) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "19～24");
					}else if(nameMaoriClearCount <= 30) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "25～30");
					}else if(nameMaoriClearCount <= 36) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "31～36");
					}else if(nameMaoriClearCount <= 42) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "37～42");
					}else if(nameMaoriClearCount <= 48) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "43～48");
					}else if(nameMaoriClearCount <= 54) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "49～54");
					}else if(nameMaoriClearCount <= 60) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "55～60");
					}else{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(2, "61～");
					}
					// The new count is saved at once, so the next clear continues from it.
					StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.NamimoriClearCount, nameMaoriClearCount);
					StatusAccessor.Status.MyStatus.ClientData.Save();

					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					DialogReceivedTrainingBonus.Show(1, i, 0);
				}
				
				if(syugyoItem.IsPrefCmpClear) {
					// This clear ends the current challenge and empties ChallengePrefectureID.
					StatusAccessor.Status.TrainingStatus.IsChallenge = false;
					StatusAccessor.Status.TrainingStatus.ChallengePrefectureID = string.Empty;
					
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               syugyoItem.CmpTypeId,
					                               syugyoItem.CmpItemId,
					                               syugyoItem.CmpCount,
					                               syugyoItem.IsCmpItemNew,
					                               DialogTrainingClear.DialogType.OOMORI_CLEAR,
					                               string.Empty,
					                               syugyoItem.PrefMesCmpClear,
					                               string.Empty);

					// Same counting and range scheme as above, kept under its own stored count and
					// reported as cohort variable 3.
					var ohmoriClearCount = StatusAccessor.Status.MyStatus.ClientData.GetInt(ClientData.ClientDataTypes.OomoriClearCount, 0);
					ohmoriClearCount++;
					if(ohmoriClearCount < 13) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, ohmoriClearCount.ToString());
					}else if(ohmoriClearCount <= 18) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "13～18");
					}else if(ohmoriClearCount <= 24) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "19～24");
					}else if(ohmoriClearCount <= 30) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "25～30");
					}else if(ohmoriClearCount <= 36) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "31～36");
					}else if(ohmoriClearCount <= 42) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "37～42");
					}else if(ohmoriClearCount <= 48) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "43～48");
					}else if(ohmoriClearCount <= 54) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "49～54");
					}else if(ohmoriClearCount <= 60) {
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "55～60");
					}else{
						TapjoyUnity.Tapjoy.SetUserCohortVariable(3, "61～");
					}
					StatusAccessor.Status.MyStatus.ClientData.SetInt(ClientData.ClientDataTypes.OomoriClearCount, ohmoriClearCount);
					StatusAccessor.Status.MyStatus.ClientData.Save();

					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					DialogReceivedTrainingBonus.Show(2, i, 0);
				}
				
				if(syugyoItem.IsAreaClear) {
					// IsAreaCampaign selects the campaign variant of the dialog type here and in
					// the area completion block.
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               syugyoItem.AreaTypeId,
					                               syugyoItem.AreaItemId,
					                               syugyoItem.AreaItemCount,
					                               syugyoItem.IsAreaItemNew,
					                               syugyoItem.IsAreaCampaign ? DialogTrainingClear.DialogType.CAMPAIGN_AREA_CLEAR : DialogTrainingClear.DialogType.AREA_CLEAR,
					                               string.Empty,
					                               syugyoItem.AreaMesClear,
					                               string.Empty);
					
					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					DialogReceivedTrainingBonus.Show(3, i, 0);
				}
				
				if(syugyoItem.IsAreaCmpClear) {
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               syugyoItem.AreaCmpTypeId,
					                               syugyoItem.AreaCmpItemId,
					                               syugyoItem.AreaCmpItemCount,
					                               syugyoItem.IsAreaCmpItemNew,
					                               syugyoItem.IsAreaCampaign ? DialogTrainingClear.DialogType.CAMPAIGN_AREA_COMP : DialogTrainingClear.DialogType.AREA_COMP,
					                               string.Empty,
					                               syugyoItem.AreaMesCmpClear,
					                               string.Empty);
					
					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					DialogReceivedTrainingBonus.Show(4, i, 0);
				}
				
				if(syugyoItem.IsSeqClear) {
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               syugyoItem.SeqTypeId,
					                               syugyoItem.SeqItemId,
					                               syugyoItem.SeqItemCount,
					                               syugyoItem.IsSeqItemNew,
					                               DialogTrainingClear.DialogType.ZENKOKU_SEIHA,
					                               string.Empty,
					                               syugyoItem.SeqMesClear,
					                               string.Empty);
					
					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					DialogReceivedTrainingBonus.Show(5, i, 0);
				}
				
				if(syugyoItem.IsSeqCmpClear) {
					dlg = DialogTrainingClear.Show(syugyoItem.AreaId,
					                               syugyoItem.PrefId,
					                               syugyoItem.SeqCmpTypeId,
					                               syugyoItem.SeqCmpItemId,
					                               syugyoItem.SeqCmpItemCount,
					                               syugyoItem.IsSeqCmpItemNew,
					                               DialogTrainingClear.DialogType.ALL_ZENKOKU_SEIHA,
					                               string.Empty,
					                               syugyoItem.SeqMesCmpClear,
					                               string.Empty);
					
					StatusAccessor.Status.MyStatus.PresentBoxCount += 1;
					MainUI.UpdateBadges();
					
					DialogReceivedTrainingBonus.Show(6, i, 0);
				}
				
				// Only the item's last dialog gets the close handler, which sends the check
				// request for this item's ResultId; syugyoItem is declared inside the loop, so
				// each handler keeps its own item.
				if(dlg != null) {
                    BaseDialog baseDialog = dlg.GetComponent<BaseDialog>();
					if(baseDialog != null){
						// OnHidden is assigned, replacing any handler the dialog already had.
						baseDialog.OnHidden = (UnityEngine.Component aSender, System.Collections.Hashtable aData) =>
						{

							APITrainingCheckClearedSyugyoList.Exec(this, new string[]{syugyoItem.ResultId});

						};
					}
				}
			}
			
			// Set by any item: one tracking event and one tower event request per response, not
			// per item; without a Main component no request is sent.
			if(bTowerB) {
				TapjoyUnity.Tapjoy.TrackEvent("Tower Namimori Clear Dialog", 0);
				
				Main main = Loader.Instance.Main.GetComponent<Main>();
				if(main != null) {
					APITowerGetEvent.Exec(main);
				}
			}
			
			// Medals refresh only when the loaded scene's name is "Main".
			if(Loader.Instance.CurrentScene.name == "Main"){
				Loader.Instance.CurrentScene.GetComponent<Main>().UpdateMedals();
			}

		}else if( iSender is APITrainingCheckClearedSyugyoList ){
		}
		
		return;
		
	}

}
