/*
 * Coordinates the training screens. Each Get method stores the caller's callback and issues one
 * API call. APIEventHandler then receives the reply, stores the parsed result in the shared
 * training status on success, and invokes the matching callback. The other methods read and write
 * that same status, such as the selected and challenged prefecture. They also drive UI: opening
 * the detail scene, filling event labels, showing the reward dialog and deciding prefecture
 * unlocks. isBusy works as a press lock that OnClickPrefectureButton and CloseTraining set and
 * ResetIsBusy clears.
 */
using UnityEngine;
using System;
using System.Text;

public class TrainingManager : MonoBehaviour, APIBase.IAPIBaseEventHandler
{
	// TrainingManager.Instanceで使うよ
	public static readonly TrainingManager Instance = new TrainingManager();

	// ボタン押下時の連打対策
	public string AttackRamenSoupCategory { get; set; }
	public bool isBusy { get; set; }

	// 道場マスタ取得
	public delegate void OnGotSyugyoMaster(bool iSuccess);
	/// <summary>
	/// Only the latest caller is kept; a second GetSyugyoMaster before the first reply replaces the
	/// earlier callback.
	/// </summary>
	private OnGotSyugyoMaster onGotSyugyoMaster = null;
	public void GetSyugyoMaster(OnGotSyugyoMaster iOnGotSyugyoMaster)
	{
		onGotSyugyoMaster = iOnGotSyugyoMaster;

		//API発行を指令
		APITrainingGetSyugyoMaster.Exec(this);
	}

	public delegate void OnGotUserSyugyoStatus(bool iSuccess, int iResultCode);
	private OnGotUserSyugyoStatus onGotUserSyugyoStatus = null;
	public void GetUserSyugyoStatus(OnGotUserSyugyoStatus iOnGotUserSyugyoStatus)
	{
		onGotUserSyugyoStatus = iOnGotUserSyugyoStatus;

		//API発行を指令
		APITrainingGetUserSyugyoStatus.Exec(this);
	}

	public delegate void OnGotUserSyugyoPrefStatus(bool iSuccess);
	private OnGotUserSyugyoPrefStatus onGotUserSyugyoPrefStatus = null;
	public void GetUserSyugyoPrefStatus(OnGotUserSyugyoPrefStatus iOnGotUserSyugyoPrefStatus, string iPrefectureID)
	{
		onGotUserSyugyoPrefStatus = iOnGotUserSyugyoPrefStatus;

		//API発行を指令
		APITrainingGetUserSyugyoPrefStatus.Exec(this, iPrefectureID);
	}

	//API完了通知
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		NetLog.Log.d("TrainingManager.APIEventHandler(", iSuccess, iSender, ")");

		// Dispatches on the concrete API type, and a sender of any other type is ignored. Parsing
		// runs only on success, but each callback is called in both cases with iSuccess, so
		// callers learn about failures too.
		if (iSender is APITrainingGetSyugyoMaster)
		{
			// 道場マスタ取得後

			//  API成功時はステータスクラスにレスポンスを渡す
			if (iSuccess == true)
			{
				// JSonをパースしてデータにしてステータスクラスに保存する
				global::StatusAccessor.Status.TrainingStatus.SetUpMaster();
			}

			//  マスタ準備完了[OnGotSyugyoMaster]
			if (onGotSyugyoMaster != null)
			{
				onGotSyugyoMaster(iSuccess);
			}
		}
		else if (iSender is APITrainingGetUserSyugyoStatus)
		{
			// 道場進捗状況取得後

			//  API成功時はステータスクラスにレスポンスを渡す
			if (iSuccess == true)
			{
				// JSonをパースしてデータにしてステータスクラスに保存する
				global::StatusAccessor.Status.TrainingStatus.SetUpUserSyugyoStatus();
			}

			// 道場進捗状況取得完了[OnGotUserSyugyoStatus]
			if (onGotUserSyugyoStatus != null)
			{
				// The result code comes from the API object itself, unlike the prefecture branch
				// below, which passes 0.
				onGotUserSyugyoStatus(iSuccess, iSender.ResultCode);
				// Cleared after use so a later reply does not call the same callback a second
				// time.
				onGotUserSyugyoStatus = null;
			}
		}
		else if (iSender is APITrainingGetUserSyugyoPrefStatus)
		{
			// 道場県別進捗状況取得後

			//  API成功時はステータスクラスにレスポンスを渡す
			if (iSuccess == true)
			{
				// JSonをパースしてデータにしてステータスクラスに保存する
				global::StatusAccessor.Status.TrainingStatus.SetUpUserSyugyoPrefStatus();
			}

			// 県別進捗状況取得完了[OnGotUserSyugyoStatus]
			if (onGotUserSyugyoStatus != null)
			{
				// A status callback still pending at this point is also answered from the
				// prefecture reply, with result code 0, and then cleared.
				onGotUserSyugyoStatus(iSuccess, 0);
				onGotUserSyugyoStatus = null;
			}

			// 道場県別進捗状況取得順[OnGotUserSyugyoPrefStatus]
			if (onGotUserSyugyoPrefStatus != null)
			{
				onGotUserSyugyoPrefStatus(iSuccess);
				onGotUserSyugyoPrefStatus = null;
			}
		}
	}

	// チャレンジ開始（挑戦届）
	public void StartTraining()
	{
		global::StatusAccessor.Status.TrainingStatus.IsChallenge = true;
		// Copies the current selection into the challenge fields, so SelectedPrefectureID must
		// already be set; OnClickPrefectureButton sets it.
		global::StatusAccessor.Status.TrainingStatus.ChallengePrefectureID = global::StatusAccessor.Status.TrainingStatus.SelectedPrefectureID;
	}

	// チャレンジ中止（辞退届）
	public void AbortTraining()
	{
		global::StatusAccessor.Status.TrainingStatus.IsChallenge = false;
		global::StatusAccessor.Status.TrainingStatus.ChallengePrefectureID = string.Empty;
	}

	/// <summary>
	/// サーバマスターデータ、受け取った文字列を、カンマで分割して、そのindex=0の文字を、および、index=1を、それぞれ、prefUnitと、areaUnitに入れる
	/// サーバマスターデータが無い、もしくは、受け取れない場合には、「県」「国」をそれぞれに代入するようにする
	/// </summary>
	public string GetPrefectureUnit()
	{
		// Example: a setting of "A,B" gives "A" here and "B" from GetAllAreaUnit, while a setting
		// with no comma gives its whole text here and leaves GetAllAreaUnit at its default.
		string prefUnit = "県";
		string[] namesArr = GetTrainingAreaNames();
		if (namesArr.Length > 0)
		{
			prefUnit = namesArr[0];
		}
		return prefUnit;
	}
	public string GetAllAreaUnit()
	{
		string allAreaUnit = "国";
		string[] namesArr = GetTrainingAreaNames();
		if (namesArr.Length > 1)
		{
			allAreaUnit = namesArr[1];
		}
		return allAreaUnit;
	}
	private string[] GetTrainingAreaNames()
	{
		// Reads the server setting training_area_names, with "県,国" as the default, and splits on
		// commas without trimming, so a space after a comma stays in the next unit name.
		return global::StatusAccessor.Status.ServerStatus.GetString("training_area_names", "県,国").Split(new char[] { ',' });
	}

	// 押せる
	public void ResetIsBusy()
	{
		isBusy = false;
	}

	// 県ボタンを押した時
	public void OnClickPrefectureButton(string iPrefectureID)
	{
		// A press is ignored while an earlier press still holds the lock or while a dialog is
		// shown; the lock stays until ResetIsBusy is called.
		if (isBusy == false && DialogManager.Instance.IsShow == false)
		{
			// 押せない
			isBusy = true;

			global::StatusAccessor.Status.TrainingStatus.SelectedPrefectureID = iPrefectureID;

			// 県詳細シーンを開こう
			ShowTrainingDetail();

			NetLog.Log.d("TrainingManager.OnClickPrefectureButton 県:", iPrefectureID);
		}
	}

	// 閉じる押した時
	public bool CloseTraining()
	{
		NetLog.Log.d("Training.OnClickCloseButton:", isBusy);
		// Takes the lock and returns true only when not busy; otherwise it returns false and
		// changes nothing.
		if (isBusy == false)
		{
			isBusy = true;
			return true;
		}

		return false;
	}

	// 道場の詳細シーンを開く
	public void ShowTrainingDetail()
	{
		NetLog.Log.d("Training.ShowTrainingDetail:");

		RamenPacket packet = new RamenPacket("");
		Loader.Instance.PushScene("TrainingDetail", packet);
	}

	// 県情報文章描画
	public void DrawInfoText(ItemArea iItemArea, UILabel iLabel0, UILabel iLabel1, UILabel iLabel2)
	{
		//イベントの期間なっているならば
		if (iItemArea.GetIsEventing() == true)
		{
			// イベント表示ここから

			iLabel0.text = "イベント開催中！";
			// The event period is built from the area's CStart and CEnd millisecond values, each
			// formatted as month and day.
			iLabel1.text = SGUtils.GetDateStrMonthDayByMilliSeconds(iItemArea.CStart) + "～" + SGUtils.GetDateStrMonthDayByMilliSeconds(iItemArea.CEnd) + "まで！";
			iLabel2.text = "期間中クリアで豪華報酬あげる！";

			iLabel0.color = new Color(0f, 0f, 0f);
			iLabel1.color = new Color(1.0f, 0.145f, 0.145f);
			iLabel2.color = new Color(1.0f, 0.59f, 0f);

			// イベント表示ここまで
		}
		else
		{
			// 終了 表示ここから

			iLabel0.text = "イベント終了";
			iLabel1.text = "イベント期間が終了しても";
			iLabel2.text = "クリアしておくと後で良いことがあるぞ！";

			iLabel0.color = new Color(0.4f, 0.59f, 0f);
			iLabel1.color = new Color(0f, 0f, 0f);
			iLabel2.color = new Color(0f, 0f, 0f);

			// 終了 表示ここまで
		}
	}

	/**
	 * 描画指令。
	 * さっソバクリアの報酬ダイアログ氏よう
	 */
	public void ShowTrainingReward(string iAreaID = "")
	{

		GameObject dialog = Instantiater.Create("DialogTrainingReward");
		DialogManager.Instance.Show(null, dialog, null);

		// The dialog is registered with DialogManager before its content is filled from iAreaID;
		// an empty iAreaID is passed on unchanged.
		dialog.GetComponent<DialogTrainingReward>().initializeDialog(iAreaID);
	}

	//初心者県の開放判定
	public bool GetIsUnlockByBeginnersPrefecture(ItemPrefecture iItemPrefecture)
	{
		// An area whose BeginnersPrefId is "0" has no beginner prefecture, so its prefectures all
		// count as unlocked. Otherwise the beginner prefecture is always unlocked, and any other
		// prefecture unlocks once the beginner one has ClearCount at least training_unlock_num
		// (default 2). With the default, ClearCount 1 gives false and 2 gives true.
		string BeginnersPrefId = global::StatusAccessor.Status.TrainingStatus.GetAreaByID(iItemPrefecture.AreaID).BeginnersPrefId;
		//対象地方に初心者県があるならば
		if (BeginnersPrefId != "0")
		{
			//初心者県情報を取得
			ItemPrefecture itemBeginnersPref = global::StatusAccessor.Status.TrainingStatus.GetPrefectureByID(BeginnersPrefId);
			//今チェック中の県がが対象の地方の初心者県ならIDが一致で
			if (itemBeginnersPref.Id == iItemPrefecture.Id)
			{
				return true;
			}
			else
			{
				//それ以外は開放数チェック
				return (itemBeginnersPref.ClearCount >= global::StatusAccessor.Status.ServerStatus.GetInt("training_unlock_num", 2));
			}
		}

		return true;
	}
}
