using System.Collections.Generic;

/// <summary>
/// The result of one training run (修行の大会), for its medal: the prefectures cleared normal and
/// complete, and how many prefectures each area had.
/// </summary>
public class ItemTrainingHistory
{
	ItemTrainingHistory(string iSeqId, int iPrefClearCnt, int iPrefCmpClearCnt)
	{
		SeqID = iSeqId;
		PrefClearCount = iPrefClearCnt;
		PrefCompClearCount = iPrefCmpClearCnt;
		AreaCounts = new List<int>();
	}

	public ItemTrainingHistory(APITrainingGetSyugyoHistory.SyugyoItem iItem)
		: this(iItem.SecId, iItem.PrefClearCnt, iItem.PrefCmpClearCnt)
	{
		for (int i = 0; i < iItem.AreaCount; i++) {
			AreaCounts.Add(iItem.AreaItems[i].PrefCount);
		}
	}

	/// <summary>
	/// A friend's run, as APIOperationGetFriendShopDirect gives it.
	/// </summary>
	public static ItemTrainingHistory CreateFriendTrainingHistory(APIOperationGetFriendShopDirect.TrainingSeq iSeq)
	{
		ItemTrainingHistory history = new ItemTrainingHistory(iSeq.SeqId, iSeq.PrefClearCnt, iSeq.PrefCmpClearCnt);
		for (int i = 0; i < iSeq.AreaNum; i++) {
			history.AreaCounts.Add(iSeq.Areas[i].PrefNum);
		}
		return history;
	}

	public string SeqID { get; private set; }
	public int PrefClearCount { get; private set; }
	public int PrefCompClearCount { get; private set; }
	// 地方ごとの県の数
	public List<int> AreaCounts { get; private set; }
}
