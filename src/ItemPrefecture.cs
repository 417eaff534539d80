using System.Collections.Generic;

/// <summary>
/// A prefecture of the training (修行の県): its missions, how many clears make a normal (並盛) and
/// a complete (大盛) clear and the rewards for each, and the user's progress.
/// </summary>
public class ItemPrefecture
{
	public ItemPrefecture(APITrainingGetSyugyoMaster.Pref iPref)
	{
		Id = iPref.PrefId;
		PrefectureName = iPref.PrefName;
		AreaID = iPref.PrefAreaId;
		ClearNum = iPref.ClearNum;
		CompClearNum = iPref.CmpClearNum;

		BonusItemCategoryID = iPref.CTypeId;
		BonusItemID = iPref.CItemId;
		BonusItemNum = iPref.CNum;
		CompBonusItemCategoryID = iPref.CcTypeId;
		CompBonusItemID = iPref.CcItemId;
		CompBonusItemNum = iPref.CcNum;

		TrainingMissions = new List<ItemTrainingMission>();
		for (int i = 0; i < iPref.TrainingNum; i++) {
			TrainingMissions.Add(new ItemTrainingMission(iPref.Trainings[i]));
		}
	}

	public string Id { get; private set; }
	public string PrefectureName { get; private set; }
	public string AreaID { get; private set; }
	// 並盛クリア、大盛クリアに必要な修行数
	public int ClearNum { get; private set; }
	public int CompClearNum { get; private set; }

	public string BonusItemCategoryID { get; private set; }
	public string BonusItemID { get; private set; }
	public int BonusItemNum { get; private set; }
	public string CompBonusItemCategoryID { get; private set; }
	public string CompBonusItemID { get; private set; }
	public int CompBonusItemNum { get; private set; }

	public List<ItemTrainingMission> TrainingMissions { get; private set; }

	// 進捗: クリアした修行数と並盛・大盛クリア
	public int ClearCount { get; set; }
	public bool IsClear { get; set; }
	public bool IsCompClear { get; set; }

	public ItemTrainingMission GetTrainingMissionByID(string iTrainingId)
	{
		return TrainingMissions.Find(mission => mission.Id == iTrainingId);
	}
}
