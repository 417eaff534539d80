/*
 * Runs the startup sequence of server calls one after another and reports their combined progress
 * to a loading view. `Start` builds an iterator from `GetIterator`, whose steps each begin one API
 * call with this object as its handler. `APIEventHandler` stores each result and calls `MoveNext`,
 * which runs the next step. The resource list and voice master steps instead advance through the
 * callbacks `OnResourceListLoad` and `voiceLoadEnd`. `isBusy_` is cleared only when the iterator
 * is exhausted and the resource list has finished loading.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// API呼び出しクラス.
/// </summary>
class Sender : APIBase.IAPIBaseEventHandler
{
	/// <summary>
	/// インスタンス.
	/// </summary>
	static Sender instance_ = null;

	/// <summary>
	/// インスタンスを取得します.
	/// </summary>
	/// <value>The instance.</value>
	public static Sender Instance {
		// Created on first access; every later access returns the same object, so progress and
		// iterator state are shared by all callers.
		get {
			if (instance_ == null) {
				instance_ = new Sender ();
			}
			return instance_;
		}
	}

	/// <summary>
	/// Clear this instance.
	/// </summary>
	public void Clear ()
	{
		// Resets the flags and counter so that `Start` can run again. `iterator_` and `total_` are
		// left as they are; `Start` replaces both.
		isBusy_ = false;
		done_ = resListLoaded_ = false;
		progress_ = 0;
	}

	/// <summary>
	/// 処理中かどうかを取得します.
	/// </summary>
	/// <value><c>true</c> if this instance is busy; otherwise, <c>false</c>.</value>
	public bool IsBusy {
		get { return isBusy_; }
	}

	/// <summary>
	/// 起動時の通信処理を開始にします.
	/// </summary>
	public void Start ()
	{
		// A second `Start` while a sequence is running is ignored rather than starting a parallel
		// iterator.
		if (isBusy_)
			return;
		
		done_ = resListLoaded_ = false; 
		progress_ = 0;
		// `TOTAL` (51) matches the number of yield steps in `GetIterator`. `RES` (51 / 4 = 12 by
		// integer division) is the extra weight given to resource loading, so the full total is
		// 63. Each skipped optional step lowers this later.
		total_ = TOTAL + RES;
		isBusy_ = true;

		// Nothing in `GetIterator` runs until `MoveNext`, so this call begins the first API
		// request.
		iterator_ = this.GetIterator ();
		MoveNext ();
	}

	/// <summary>
	/// 次の処理を実行します.
	/// </summary>
	bool MoveNext ()
	{
		// Advancing the iterator runs the code up to the next yield, which starts one request. The
		// yielded value is never read. When no step remains, `done_` is set and `Done` may clear
		// the busy flag. With no iterator the call does nothing and returns true.
		if (iterator_ != null) {
			if (!iterator_.MoveNext ()) {
				done_ = true;
				Done ();
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// リソースリスト処理終了.
	/// </summary>
	public bool OnResourceListLoad (string url, int index, int count, bool success)
	{
		// Called repeatedly by the asset loader. While items remain, it only displays an
		// interpolated value without changing `progress_`. For example, with `progress_` 1, index
		// 3 and count 12, it shows 1 + 3/12 × 12 = 4.
		if (index < count) {
			SetProgress (progress_ + (float)index / count * RES, total_);
			return true;
		} else {
			resListLoaded_ = true;
			// On completion it adds the `RES` share plus 1 for the resource list call itself,
			// because `APIEventHandler` returned early for that call without counting it. It then
			// resumes the sequence.
			progress_ += 1 + RES;
			SetProgress (progress_, total_);
			MoveNext ();
			return true;
		}
	}


	/// <summary>
	/// ロード終了処理.
	/// </summary>
	void Done ()
	{
		// Both conditions are required. Exhausting the iterator alone does not end the busy state
		// until resource loading has also reported completion.
		if (done_ && resListLoaded_) {
			isBusy_ = false;
		}
	}

	/// <summary>
	/// 処理コルーチン.
	/// </summary>
	IEnumerator GetIterator()
	{
		// Each expression is evaluated only when `MoveNext` reaches it, so later arguments read
		// state that earlier handlers have already filled in.
		yield return APIOperationGetSettings.Exec (this);
		yield return APIMasterspGetResourceList.Exec (this,
			!BigPrefs.Exists
		);
		yield return APIClientGetClientData.Exec (this,
			new string[] {
				"ALL"
			}
		);
		yield return APIOperationGetStatus.Exec (this);

		yield return APIOperationGetShopInfo.Exec (this, "1");
		// `ShopID` is read here, after the `GetStatus` handler has run `MyStatus.SetStatus`.
		yield return APIShopintGetShopIntList.Exec (this, StatusAccessor.Status.MyStatus.ShopID, 0);

		// This must precede the hash checks below. Its handler runs `CheckUpgrade`, which deletes
		// stored hashes so the matching masters are fetched again.
		yield return APIMasterspCheckUpgrade.Exec (this);

		// A master is requested only when its key is absent. When it is skipped, `total_` drops by
		// one so the percentage can still reach 100.
		if (!PlayerPrefs.HasKey ("SoupHash")) {
			yield return APIMasterspGetSouprecipeMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("NoodleHash")) {
			yield return APIMasterspGetNoodleMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("ToppingHash")) {
			yield return APIMasterspGetToppingMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("AvatarHash")) {
			yield return APIMasterspGetAvatarMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("RamenNameHash")) {
			yield return APIMasterspGetRamenNameMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("LaborSkillHash")) {
			yield return APIMasterspGetLaborSkillMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("LaborHash")) {
			yield return APIMasterspGetLaborMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("ShopTemplateRightsHash")) {
			yield return APIMasterspGetShopTemplateRightsMaster.Exec (this);
		} else {
			--total_;
		}
		if (!PlayerPrefs.HasKey ("ShopTemplate")) {
			yield return APIMasterspGetShopTemplate.Exec (this);
		} else {
			--total_;
		}

		// These two masters are always requested. The voice master's completion waits for the
		// voice resources to load, through `voiceLoadEnd`.
		yield return APIMasterspGetVoiceMaster.Exec (this);
		yield return APIMasterspGetLaborAbilityMaster.Exec (this);

		yield return APILaborGetPassiveSkillStatus.Exec(this);

		yield return APILaborWorkerInfoAll.Exec (this, StatusAccessor.Status.MyStatus.ShopID);
		yield return APILaborWorkerInfo.Exec (this, StatusAccessor.Status.MyStatus.ShopID);
		yield return APILaborUserLabor.Exec (this, StatusAccessor.Status.MyStatus.ShopID, 1, 0);
		yield return APIBossGetNextBossPhase.Exec (this);

		yield return APITowerGetEvent.Exec (this);
		yield return APIOperationGetRamenValue.Exec (this, System.Int32.Parse(StatusAccessor.Status.MyStatus.ShopID));
		yield return APISoupUserSoup.Exec (this, StatusAccessor.Status.MyStatus.ShopID);
		yield return APIToppingUserTopping.Exec (this, "0", 0, 0);
		yield return APISouprecipeUserSoupRecipe.Exec (this, "0", 0, 0);
		yield return APISoupUserSoupCompWe.Exec (this, StatusAccessor.Status.MyStatus.ShopID, 0, 0);
		yield return APINoodleUserNoodle.Exec (this, "0", 0, 0);
		yield return APIAvatarUserAvatarParts.Exec (this, "0", 0, 0);
		yield return APIAvatarUserAvatar.Exec (this);

		yield return APIMissionGetUserActionCounter.Exec (this, StatusAccessor.Status.MyStatus.ShopID, 1, 0);

		// ガチャ
		yield return APIGacha2GetGachaList.Exec(this, 7, "0");

		// ファン
		yield return APIFriendGetFriends.Exec(this);

		// 感謝の手紙
		yield return APIBottleReceiveThanks.Exec(this);

		// スタッフ
		yield return APIAvatarNPCAvatar.Exec(this, StatusAccessor.Status.MyStatus.ShopID);

		yield return APIBossBossList.Exec (this);
		yield return APIBossBossStatus.Exec (this);

		// お知らせ
		yield return APIUtilsGetBannerList.Exec (this);
		yield return APIInformationInformationShow.Exec (this, 1);

		yield return APIOperationGetNotification.Exec (this, true);

		//修業機能情報の取得
		yield return APITrainingGetSyugyoMaster.Exec(this);
		yield return APITrainingGetUserSyugyoStatus.Exec(this);

		//修行中か判定して、修行中ならば詳細の情報を取りにいく
		if(StatusAccessor.Status.TrainingStatus.GetIsExistTraining()) {
			yield return APITrainingGetSyugyoHistory.Exec(this);			
		} else {
			--total_;
		}
		yield return APITrainingLocalIngredient.Exec (this);

		yield return APIInformationInformationShow.Exec (this, 2);

		// クリア、報酬
		yield return APIMasterspGetClientMissions.Exec (this);
		yield return APICmissionGetMissionStatus.Exec (this);

		yield return APISessionLoginBonus.Exec (this);

		// 配達
		yield return APIDeliveryDeliveryList.Exec(this);
	}

	/// <summary>
	/// 総処理数.
	/// </summary>
	static int TOTAL = 51;
	/// <summary>
	/// リソース処理の処理数.
	/// </summary>
	static int RES = TOTAL / 4;

	/// <summary>
	/// プライベートコンストラクタ.
	/// </summary>
	private Sender ()
	{
	}

	/// <summary>
	/// 端末保存情報のアップグレード
	/// </summary>
	private void CheckUpgrade ()
	{
		// These eight keys are removed whenever they are present, so the masters gated on them in
		// `GetIterator` are requested again. The `ShopTemplate` key is not touched here.
		if( PlayerPrefs.HasKey( "SoupHash" ) ) {
			PlayerPrefs.DeleteKey( "SoupHash" );
		}
		if( PlayerPrefs.HasKey( "NoodleHash" ) ) {
			PlayerPrefs.DeleteKey( "NoodleHash" );
		}
		if( PlayerPrefs.HasKey( "ToppingHash" ) ) {
			PlayerPrefs.DeleteKey( "ToppingHash" );
		}
		if( PlayerPrefs.HasKey( "AvatarHash" ) ) {
			PlayerPrefs.DeleteKey( "AvatarHash" );
		}
		if( PlayerPrefs.HasKey( "LaborHash" ) ) {
			PlayerPrefs.DeleteKey( "LaborHash" );
		}
		if( PlayerPrefs.HasKey( "LaborSkillHash" ) ) {
			PlayerPrefs.DeleteKey( "LaborSkillHash" );
		}
		if( PlayerPrefs.HasKey( "RamenNameHash" ) ) {
			PlayerPrefs.DeleteKey( "RamenNameHash" );
		}
		if( PlayerPrefs.HasKey( "ShopTemplateRightsHash" ) ) {
			PlayerPrefs.DeleteKey( "ShopTemplateRightsHash" );
		}
		if( PlayerPrefs.HasKey( "SoupHash" ) && PlayerPrefs.GetString( "SoupHash" ) != APIMasterspCheckUpgrade.SoupHash ) {
			PlayerPrefs.DeleteKey( "SoupHash" );
		}
		if( PlayerPrefs.HasKey( "NoodleHash" ) && PlayerPrefs.GetString( "NoodleHash" ) != APIMasterspCheckUpgrade.NoodleHash ) {
			PlayerPrefs.DeleteKey( "NoodleHash" );
		}
		if( PlayerPrefs.HasKey( "ToppingHash" ) && PlayerPrefs.GetString( "ToppingHash" ) != APIMasterspCheckUpgrade.ToppingHash ) {
			PlayerPrefs.DeleteKey( "ToppingHash" );
		}
		if( PlayerPrefs.HasKey( "AvatarHash" ) && PlayerPrefs.GetString( "AvatarHash" ) != APIMasterspCheckUpgrade.AvatarHash ) {
			PlayerPrefs.DeleteKey( "AvatarHash" );
		}
		if( PlayerPrefs.HasKey( "LaborHash" ) && PlayerPrefs.GetString( "LaborHash" ) != APIMasterspCheckUpgrade.LaborHash ) {
			PlayerPrefs.DeleteKey( "LaborHash" );
		}
		if( PlayerPrefs.HasKey( "LaborSkillHash" ) && PlayerPrefs.GetString( "LaborSkillHash" ) != APIMasterspCheckUpgrade.LaborSkillHash ) {
			PlayerPrefs.DeleteKey( "LaborSkillHash" );
		}
		if( PlayerPrefs.HasKey( "RamenNameHash" ) && PlayerPrefs.GetString( "RamenNameHash" ) != APIMasterspCheckUpgrade.RamenNameHash ) {
			PlayerPrefs.DeleteKey( "RamenNameHash" );
		}
		if( PlayerPrefs.HasKey( "ShopTemplateRightsHash" ) && PlayerPrefs.GetString( "ShopTemplateRightsHash" ) != APIMasterspCheckUpgrade.ShopTemplateRightsHash ) {
			PlayerPrefs.DeleteKey( "ShopTemplateRightsHash" );
		}
		// These two hashes are kept only while they equal the values just returned by
		// `APIMasterspCheckUpgrade`. `voiceLoadEnd` later stores the voice hash again.
		if( PlayerPrefs.HasKey( "LaborAbilityHash" ) && PlayerPrefs.GetString( "LaborAbilityHash" ) != APIMasterspCheckUpgrade.LaborAbilityHash ) {
			PlayerPrefs.DeleteKey( "LaborAbilityHash" );
		}
		if( PlayerPrefs.HasKey( "VoiceMasterHash" ) && PlayerPrefs.GetString( "VoiceMasterHash" ) != APIMasterspCheckUpgrade.VoiceMasterHash ) {
			PlayerPrefs.DeleteKey( "VoiceMasterHash" );
		}
	}

	/// <summary>
	/// 通信結果通知.
	/// </summary>
	/// <param name="iSender">I sender.</param>
	/// <param name="iSuccess">If set to <c>true</c> i success.</param>
	public void APIEventHandler (APIBase iSender, bool iSuccess)
	{
		// Each successful call is dispatched by its concrete type to the status setup for that
		// data, then falls through to the shared progress step below. A failure whose code
		// `SpAPILists.isIgnore` rejects neither counts nor advances, so the sequence stops and
		// `isBusy_` stays true until `Clear`.
		if (iSuccess) {
			if(iSender is APIOperationGetSettings) {
				//アイコンの読み込み
				StatusAccessor.Status.ServerStatus.SetUpStatus();
			} else if (iSender is APIMasterspGetResourceList) {
				// Progress and continuation are handed to `OnResourceListLoad`. Returning here
				// keeps the shared tail from advancing the sequence a second time.
				ListedAssetLoader.PreSet (true, OnResourceListLoad);
				return;
			} else if (iSender is APIOperationGetStatus) {
				StatusAccessor.Status.MyStatus.SetStatus ();
			} else if (iSender is APIOperationGetShopInfo) {
				StatusAccessor.Status.MyStatus.ShopStatus.SetUp ();
			} else if (iSender is APIMasterspCheckUpgrade) {
				CheckUpgrade();
			} else if (iSender is APIMasterspGetSouprecipeMaster) {
				StatusAccessor.Status.Master.SetUpSoupRecipe ();
			} else if (iSender is APIMasterspGetNoodleMaster) {
				StatusAccessor.Status.Master.SetUpNoodle ();
			} else if (iSender is APIMasterspGetToppingMaster) {
				StatusAccessor.Status.Master.SetUpTopping ();
			} else if (iSender is APIUramenRamenListDesc) {
				StatusAccessor.Status.MyStatus.RamenSlot.SetUpItems (true);
			} else if (iSender is APIOperationGetRamenValue) {
				StatusAccessor.Status.MyStatus.RamenSlot.SetUpItems (true);
			} else if (iSender is APISoupUserSoup) {
				StatusAccessor.Status.MyStatus.SoupSlot.SetUpItems ();
			} else if (iSender is APIToppingUserTopping) {
				StatusAccessor.Status.MyStatus.SetUpTopping ();
			} else if (iSender is APISouprecipeUserSoupRecipe) {
				StatusAccessor.Status.MyStatus.SetUpSoupRecipe ();
			} else if (iSender is APISoupUserSoupCompWe) {
				StatusAccessor.Status.MyStatus.SetUpSoup ();
			} else if (iSender is APINoodleUserNoodle) {
				StatusAccessor.Status.MyStatus.SetUpNoodle ();
			} else if (iSender is APIAvatarUserAvatarParts) {
				StatusAccessor.Status.MyStatus.SetUpAvatarParts ();
			} else if (iSender is APIMasterspGetRamenNameMaster) {
				StatusAccessor.Status.Master.SetUpRamenName ();
			} else if (iSender is APIMasterspGetAvatarMaster) {
				StatusAccessor.Status.Master.SetUpAvatar ();
			} else if (iSender is APIAvatarUserAvatar) {
				StatusAccessor.Status.MyStatus.SetUpAvatar ();
			} else if (iSender is APIMasterspGetLaborSkillMaster) {
				StatusAccessor.Status.Master.SetUpLaborSkill ();
			} else if (iSender is APIMasterspGetLaborMaster) {
				StatusAccessor.Status.Master.SetUpLabor ();
			} else if (iSender is APIMasterspGetShopTemplateRightsMaster) {
				StatusAccessor.Status.Master.SetUpShopTemplateRights ();
			} else if (iSender is APIMasterspGetShopTemplate) {
				StatusAccessor.Status.Master.SetUpShopTemplate ();
			} else if(iSender is APILaborWorkerInfo) {
			} else if (iSender is APILaborUserLabor) {
				StatusAccessor.Status.MyStatus.SetUpLabor ();
			} else if (iSender is APIShopintGetShopIntList) {
				StatusAccessor.Status.Master.SetUpShopInteriorList ();
			} else if (iSender is APIMissionGetUserActionCounter) {
				StatusAccessor.Status.MissionCounter.SetUp ();
			} else if(iSender is APIGacha2GetGachaList) {
				StatusAccessor.Status.Master.SetUpGacha2();
			} else if(iSender is APIFriendGetFriends) {
				StatusAccessor.Status.MyStatus.SetUpFriend();
			} else if(iSender is APIBottleReceiveThanks) {
				StatusAccessor.Status.MyStatus.SetUpThanks();
			} else if (iSender is APIClientGetClientData) {
				ClientData data = StatusAccessor.Status.MyStatus.ClientData;
				data.SetUpData ();
				Loader.Instance.GetTipsText ();

				// Missing sound settings default to on, both in client data and in `PlayerPrefs`,
				// before the sound manager reloads them below.
				if(!data.ContainsKey(ClientData.ClientDataTypes.Bgm.ToString())) {
					data.SetBool(ClientData.ClientDataTypes.Bgm, true);
					PlayerPrefs.SetString("BGM", "true");
				}
				if(!data.ContainsKey(ClientData.ClientDataTypes.Se.ToString())) {
					data.SetBool(ClientData.ClientDataTypes.Se, true);
					PlayerPrefs.SetString("SE", "true");
				}

				// チュートリアルv2
				// 開始するならコールバックが呼ばれる //
				if(V2Tutorial.Initialize(() => MoveNext())) {
					// When the tutorial starts, this step is counted now but the sequence resumes
					// only through the callback given to `Initialize`. `SoundManager.ReloadEnable`
					// is then not called here.
					SetProgress(++progress_, total_);
					return;
				}

				SoundManager.ReloadEnable();
			} else if (iSender is APIAvatarNPCAvatar) {
				AvatarBuilder.AvatarItems = APIAvatarNPCAvatar.AvatarItems;
			} else if(iSender is APIBossBossList) {
				StatusAccessor.Status.BossStatus.SetUpBossList();
			} else if(iSender is APIBossBossStatus) {
				StatusAccessor.Status.BossStatus.SetUp();
			} else if(iSender is APIUtilsGetBannerList) {
				// Copies only the first `BannerListSize` entries, and `BannerListSizeTop` for the
				// large banners, appending them to the status lists.
				for(int index = 0; index < APIUtilsGetBannerList.BannerListSize; index++) {
					StatusAccessor.Status.BannerList.Add(APIUtilsGetBannerList.Banners[index]);
				}

				//大型バナー用　
				for(int index=0 ; index < APIUtilsGetBannerList.BannerListSizeTop ; index++){
					StatusAccessor.Status.GachaBannerList.Add(APIUtilsGetBannerList.BannerTops [index]);
				}
			} else if(iSender is APIInformationInformationShow) {
				StatusAccessor.Status.Information.Update(APIInformationInformationShow.InformationItems);
			} else if(iSender is APIOperationGetNotification) {
				MyStatus status = StatusAccessor.Status.MyStatus;
				status.PresentBoxCount = APIOperationGetNotification.PresentBoxCount;
				status.BossReqCount = APIOperationGetNotification.BossReqCount;
				status.FriendReqCount = APIOperationGetNotification.FriendReqCount;
				status.ThanksGachaCount = APIOperationGetNotification.ThanksGachaCount;
			} else if (iSender is APITrainingGetSyugyoMaster) {
				//修業マスターの登録
				StatusAccessor.Status.TrainingStatus.SetUpMaster();
			} else if (iSender is APITrainingGetUserSyugyoStatus) {
				//ユーザ修業ステータスの登録
				StatusAccessor.Status.TrainingStatus.SetUpUserSyugyoStatus();
			} else if (iSender is APITrainingGetSyugyoHistory) {
				//修業中の場合は、修行リストも登録する 
				StatusAccessor.Status.TrainingStatus.SetUpTrainingSyugyoHistory();
			} else if (iSender is APIMasterspGetLaborAbilityMaster) {
				//能力マスタ（労働特性マスタ）
				StatusAccessor.Status.Master.SetUpLaborAbility();
			} else if (iSender is APITrainingLocalIngredient) {
			} else if(iSender is APILaborWorkerInfoAll) {
				StatusAccessor.Status.MyStatus.LaborWorkSlot.SetUpItems ();
				StatusAccessor.Status.MyStatus.SpLaborWorkSlot.SetUpItems ();
				StatusAccessor.Status.MyStatus.TowerLaborWorkSlot.SetUpItems ();
			} else if (iSender is APIMasterspGetClientMissions) {
				StatusAccessor.Status.Master.SetUpClientMission ();
			} else if (iSender is APICmissionGetMissionStatus) {
				StatusAccessor.Status.MyStatus.MissionStatusList.SetUp ();
			} else if (iSender is APISessionLoginBonus) {
				// Tapjoy user data and the `OnLogin` notification are sent only when
				// `Loader.Instance.Main` exists. Progress advances either way.
				if (Loader.Instance.Main != null) {
					TapjoyUnity.Tapjoy.SetUserID(StatusAccessor.Status.MyStatus.RID);
					TapjoyUnity.Tapjoy.SetUserFriendCount((int)StatusAccessor.Status.MyStatus.FriendCount);
					NotificationCenter.DefaultCenter.PostNotification(null, "OnLogin");
				}
			}
			// The voice master defers its progress step to the voice resource load callback. Every
			// other success is counted and advances immediately.
			if (iSender is APIMasterspGetVoiceMaster) {
				Loader.Instance.voiceLoader.ResorceLoad(voiceLoadEnd);
			} else {
				SetProgress(++progress_, total_);
				MoveNext ();
			}
		} else if(SpAPILists.isIgnore(iSender.ResultCode)) {
			// An ignorable failure is treated like a success for progress and order, but no data
			// setup is done for it.
			SetProgress(++progress_, total_);
			MoveNext();
		}
	}

	private void voiceLoadEnd () {
		// The hash is saved only after the voice resources have loaded, so an interrupted load
		// leaves no matching hash behind.
		PlayerPrefs.SetString ("VoiceMasterHash", APIMasterspCheckUpgrade.VoiceMasterHash);
		SetProgress (++progress_, total_);
		MoveNext ();
	}

	/// <summary>
	/// 処理の完了数をセットします.
	/// </summary>
	/// <param name="progress">Progress.</param>
	/// <param name="total">Total.</param>
	public void SetProgress(float progress, float total)
	{
		// The view is looked up lazily under `Loader.Instance.Loading`. If it is not found, the
		// lookup is retried on the next call and nothing is displayed.
		if (loading_ == null) {
			GameObject loadObject = SGUtils.FindRecursive (Loader.Instance.Loading, "Loading");
			if (loadObject != null) {
				loading_ = loadObject.GetComponent<LoadingViewControler> ();
			}
		}
		if (loading_ != null) {
			loading_.SetProgress (progress / total);
			// Shows one decimal place; for example, progress 21 of total 63 displays `33.3%`.
			loading_.SetMessage (string.Format("{0:F1}%", 100f * progress  / total));
		}
	}
	/// <summary>
	/// 総処理数.
	/// </summary>
	int total_;
	/// <summary>
	/// 処理数.
	/// </summary>
	int progress_;
	/// <summary>
	/// ロード中かどうか.
	/// </summary>
	bool isBusy_ = false;
	/// <summary>
	/// 通信処理用のイテレータ.
	/// </summary>
	IEnumerator iterator_ = null;
	/// <summary>
	/// ローディングViewControlerクラス.
	/// </summary>
	LoadingViewControler loading_ = null;
	/// <summary>
	/// Set when the iterator has no steps left.
	/// </summary>
	bool done_;
	/// <summary>
	/// Set once the resource list has reported its last item. It is required alongside `done_`
	/// before `isBusy_` clears.
	/// </summary>
	bool resListLoaded_;

}
