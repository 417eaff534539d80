/// <summary>
/// One clear condition of a training mission (修行の達成条件).
/// </summary>
public class ItemCond
{
	public ItemCond(APITrainingGetSyugyoMaster.Cond iCond)
	{
		CondIdx = iCond.CondIdx;
		CondTargetCounter = iCond.CondCount;
		CondInfo = iCond.CondTxt;
	}

	public string CondIdx { get; private set; }
	// 達成に必要な数(マスタの文字列のまま)
	public string CondTargetCounter { get; private set; }
	// 条件の説明文
	public string CondInfo { get; private set; }

	// 進捗 (APITrainingGetUserSyugyoPrefStatus)
	public int CondCounter { get; set; }
	public bool IsClear { get; set; }
}
