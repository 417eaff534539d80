/*
 * Builds one mission from a master Training entry, copying its conditions in order into ItemCond
 * objects, and keeps the user's clear flag, which other code sets. GetCondByIdx looks up one of
 * those conditions by its index string.
 */
using System.Collections.Generic;

/// <summary>
/// One training mission of a prefecture, with its conditions and reward.
/// </summary>
public class ItemTrainingMission
{
	public ItemTrainingMission(APITrainingGetSyugyoMaster.Training iTraining)
	{
		Id = iTraining.TrainingId;
		TrainingMissionName = iTraining.TrainingName;
		Info = iTraining.TrainingDesc;
		IsCondIsAnd = iTraining.IsAnd;

		Conds = new List<ItemCond>();
		// The count comes from CondNum, not from the length of the Conds array.
		for (int i = 0; i < iTraining.CondNum; i++) {
			Conds.Add(new ItemCond(iTraining.Conds[i]));
		}

		BonusItemCategoryID = iTraining.TTypeId;
		BonusItemID = iTraining.TItemId;
		BonusItemNum = iTraining.TNum;
	}

	public string Id { get; private set; }
	public string TrainingMissionName { get; private set; }
	public string Info { get; private set; }
	// 全条件の達成が必要か
	public bool IsCondIsAnd { get; private set; }
	public List<ItemCond> Conds { get; private set; }

	// 報酬
	public string BonusItemCategoryID { get; private set; }
	public string BonusItemID { get; private set; }
	public int BonusItemNum { get; private set; }

	public bool IsClear { get; set; }

	public ItemCond GetCondByIdx(string iCondIdx)
	{
		// Returns the first condition with that index, or null when none matches.
		return Conds.Find(cond => cond.CondIdx == iCondIdx);
	}
}
