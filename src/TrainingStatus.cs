using System.Collections.Generic;

/// <summary>
/// The running training (全国修行): its areas and prefectures from the master, the user's progress,
/// the prefecture being challenged and the one selected on screen, and the past runs.
/// </summary>
public class TrainingStatus
{
	public TrainingStatus()
	{
		SeqID = string.Empty;
		Areas = new List<ItemArea>();
		Histories = new List<ItemTrainingHistory>();
		ChallengePrefectureID = string.Empty;
		SelectedPrefectureID = string.Empty;
		LastShownCheetsheatPageNumber = -1;
		LastShownCheetsheatPrefectureID = string.Empty;
	}

	// 修行ID
	public string SeqID { get; private set; }
	public List<ItemArea> Areas { get; private set; }
	public List<ItemTrainingHistory> Histories { get; private set; }

	// 挑戦中か、挑戦中の県
	public bool IsChallenge { get; set; }
	public string ChallengePrefectureID { get; set; }
	// 画面で選んだ県
	public string SelectedPrefectureID { get; set; }

	// 修行カンペを最後に閉じた時のページと県
	public int LastShownCheetsheatPageNumber { get; set; }
	public string LastShownCheetsheatPrefectureID { get; set; }

	/// <summary>
	/// Builds the areas with their prefectures and missions from APITrainingGetSyugyoMaster.
	/// </summary>
	public void SetUpMaster()
	{
		SeqID = APITrainingGetSyugyoMaster.SeqId;

		Areas.Clear();
		for (int i = 0; i < APITrainingGetSyugyoMaster.AreaNum; i++) {
			Areas.Add(new ItemArea(APITrainingGetSyugyoMaster.Areas[i]));
		}
		for (int i = 0; i < APITrainingGetSyugyoMaster.PrefNum; i++) {
			ItemPrefecture prefecture = new ItemPrefecture(APITrainingGetSyugyoMaster.Prefs[i]);
			ItemArea area = GetAreaByID(prefecture.AreaID);
			if (area != null) {
				area.Prefectures.Add(prefecture);
			}
		}
	}

	/// <summary>
	/// Takes the user's progress from APITrainingGetUserSyugyoStatus: the challenge and the clear
	/// counts and marks of each area and prefecture.
	/// </summary>
	public void SetUpUserSyugyoStatus()
	{
		IsChallenge = APITrainingGetUserSyugyoStatus.IsChallenge;
		ChallengePrefectureID = APITrainingGetUserSyugyoStatus.PrefId;

		for (int i = 0; i < APITrainingGetUserSyugyoStatus.AreaFlagCount; i++) {
			APITrainingGetUserSyugyoStatus.AreaFlagItem item = APITrainingGetUserSyugyoStatus.AreaFlagItems[i];
			ItemArea area = GetAreaByID(item.AreaId);
			if (area != null) {
				area.PrefectureClearCount = item.PrefClearCnt;
				area.PrefectureCompClearCount = item.PrefCmpClearCnt;
				area.IsClear = item.IsClear;
				area.IsCompClear = item.IsCmpClear;
			}
		}
		for (int i = 0; i < APITrainingGetUserSyugyoStatus.PrefFlagCount; i++) {
			APITrainingGetUserSyugyoStatus.PrefFlagItem item = APITrainingGetUserSyugyoStatus.PrefFlagItems[i];
			ItemPrefecture prefecture = GetPrefectureByID(item.PrefId);
			if (prefecture != null) {
				prefecture.ClearCount = item.TClearCnt;
				prefecture.IsClear = item.PrefIsClear;
				prefecture.IsCompClear = item.PrefIsCmpClear;
			}
		}
	}

	/// <summary>
	/// Takes one prefecture's mission progress from APITrainingGetUserSyugyoPrefStatus.
	/// </summary>
	public void SetUpUserSyugyoPrefStatus()
	{
		ItemPrefecture prefecture = GetPrefectureByID(APITrainingGetUserSyugyoPrefStatus.PrefId);
		if (prefecture == null) {
			return;
		}
		for (int i = 0; i < APITrainingGetUserSyugyoPrefStatus.TrainingCount; i++) {
			APITrainingGetUserSyugyoPrefStatus.TrainingItem item = APITrainingGetUserSyugyoPrefStatus.TrainingItems[i];
			ItemTrainingMission mission = prefecture.GetTrainingMissionByID(item.TrainingId);
			if (mission == null) {
				continue;
			}
			mission.IsClear = item.IsClear;
			for (int j = 0; j < item.CondCount; j++) {
				ItemCond cond = mission.GetCondByIdx(item.CondItems[j].CondIdx);
				if (cond != null) {
					cond.IsClear = item.CondItems[j].CondClear;
					cond.CondCounter = item.CondItems[j].CondCounter;
				}
			}
		}
	}

	/// <summary>
	/// Takes the past runs from APITrainingGetSyugyoHistory, in the reply's order.
	/// </summary>
	public void SetUpTrainingSyugyoHistory()
	{
		Histories.Clear();
		for (int i = 0; i < APITrainingGetSyugyoHistory.SecCount; i++) {
			Histories.Add(new ItemTrainingHistory(APITrainingGetSyugyoHistory.SyugyoItems[i]));
		}
	}

	// 開催中の修行があるか
	public bool GetIsExistTraining()
	{
		return !string.IsNullOrEmpty(SeqID) && Areas.Count > 0;
	}

	public ItemArea GetAreaByID(string iAreaID)
	{
		return Areas.Find(area => area.Id == iAreaID);
	}

	public ItemPrefecture GetPrefectureByID(string iPrefectureID)
	{
		for (int i = 0; i < Areas.Count; i++) {
			ItemPrefecture prefecture = Areas[i].Prefectures.Find(pref => pref.Id == iPrefectureID);
			if (prefecture != null) {
				return prefecture;
			}
		}
		return null;
	}

	public ItemPrefecture GetSelectedPrefecture()
	{
		return GetPrefectureByID(SelectedPrefectureID);
	}

	public ItemArea GetSelectedArea()
	{
		ItemPrefecture prefecture = GetSelectedPrefecture();
		return (prefecture != null) ? GetAreaByID(prefecture.AreaID) : null;
	}

	public ItemPrefecture GetChallengePrefecture()
	{
		return GetPrefectureByID(ChallengePrefectureID);
	}

	/// <summary>
	/// The newest opened area (the last one in the master's order), null when none is open.
	/// </summary>
	public ItemArea GetLatestArea()
	{
		for (int i = Areas.Count - 1; i >= 0; i--) {
			if (Areas[i].GetIsOpened()) {
				return Areas[i];
			}
		}
		return null;
	}

	/// <summary>
	/// One more mission of the challenged prefecture was cleared.
	/// </summary>
	public void IncClearCount()
	{
		ItemPrefecture prefecture = GetChallengePrefecture();
		if (prefecture != null) {
			prefecture.ClearCount++;
		}
	}
}
