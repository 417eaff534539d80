using System.Collections.Generic;

/// <summary>
/// A special guest met in a shop (ボスインスタンス): who found it, how satisfied it is, until when
/// it stays, and who has served it.
/// </summary>
public class ItemBossIns
{
	public ItemBossIns(APIBossBossInsList.EncountItem iItem)
	{
		IsOwn = iItem.IsOwn;
		EncRId = iItem.EncRId;
		EncName = iItem.EncName;
		RBCRId = iItem.RBCRId;
		RBInsId = iItem.RBInsId;
		RBName = iItem.RBName;
		Phase = iItem.Phase;
		Attribute = iItem.Attribute;
		RBLevel = iItem.RBLevel;
		Mnzk = iItem.Mnzk;
		MaxMnzk = iItem.MaxMnzk;
		EncountDate = iItem.EncountDate;
		EscapeDate = iItem.EscapeDate;
		IsWin = iItem.IsWin;
		IsEnt = iItem.IsEnt;
		IsRecvPrize = iItem.IsRecvPrize;
		AttackInfoList = new List<ItemAttackInfo>();
	}

	// 自分の店で発見したか
	public bool IsOwn { get; private set; }
	// 発見者
	public string EncRId { get; private set; }
	public string EncName { get; private set; }
	// ボスのマスタ ID
	public string RBCRId { get; private set; }
	public string RBInsId { get; private set; }
	public string RBName { get; private set; }
	public int Phase { get; private set; }
	public int Attribute { get; private set; }
	public int RBLevel { get; private set; }
	// 満足度と最大値
	public int Mnzk { get; private set; }
	public int MaxMnzk { get; private set; }
	public long EncountDate { get; private set; }
	// 帰る時刻、0 以下は無し
	public long EscapeDate { get; private set; }
	public bool IsWin { get; private set; }
	// もてなしに参加したか、報酬を受け取ったか
	public bool IsEnt { get; private set; }
	public bool IsRecvPrize { get; private set; }
	// 応援を呼んだか
	public bool IsCoopReq { get; private set; }

	// もてなした人 (APIBossBossInsInfo)
	public List<ItemAttackInfo> AttackInfoList { get; private set; }

	/// <summary>
	/// Takes the guest's state, the help request and the servers from APIBossBossInsInfo.
	/// </summary>
	public void SetBossInsInfo()
	{
		Mnzk = APIBossBossInsInfo.Mnzk;
		MaxMnzk = APIBossBossInsInfo.MaxMnzk;
		IsWin = APIBossBossInsInfo.IsWin;
		IsEnt = APIBossBossInsInfo.IsEnt;
		IsCoopReq = APIBossBossInsInfo.IsCoopReq;
		AttackInfoList.Clear();
		for (int i = 0; i < APIBossBossInsInfo.AttackUsers.Length; i++) {
			AttackInfoList.Add(new ItemAttackInfo(APIBossBossInsInfo.AttackUsers[i]));
		}
	}

	public void AddCoopReq()
	{
		IsCoopReq = true;
	}

	public void ReceivedPrize()
	{
		IsRecvPrize = true;
	}

	/// <summary>
	/// The satisfaction as a share of its maximum, 0 to 1.
	/// </summary>
	public float GetManzokuPer()
	{
		if (MaxMnzk <= 0) {
			return 0f;
		}
		return (float)Mnzk / MaxMnzk;
	}

	/// <summary>
	/// Still in the shop: not yet satisfied and not yet gone home.
	/// </summary>
	public bool GetIsAlive()
	{
		if (IsWin || Mnzk >= MaxMnzk) {
			return false;
		}
		return EscapeDate <= 0 || APIBase.GetEpochMillsAdjustServer() < EscapeDate;
	}

	public int GetTotalMyAttackCount()
	{
		string rid = StatusAccessor.Status.MyStatus.RID;
		int count = 0;
		for (int i = 0; i < AttackInfoList.Count; i++) {
			if (AttackInfoList[i].AttackRID == rid) {
				count += AttackInfoList[i].AttackCount;
			}
		}
		return count;
	}

	public bool GetIsSelfAttacked()
	{
		return GetTotalMyAttackCount() > 0;
	}
}
