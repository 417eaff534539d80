/// <summary>
/// boss/boss_ins_info 来ているスペシャルゲスト(ボスインスタンス)の詳細取得
/// </summary>
public class APIBossBossInsInfo : APIBase
{
	// もてなした人
	public struct AttackUser
	{
		public string RId;
		public string Name;
		public int AttackCount;
		public int TotalMnzk;
	}

	// 働いているバイトのもてなしボーナス
	public struct WorkingLabor
	{
		public string LaborId;
		public int MotenashiBonus;
	}

	// にんにく(スタミナ回復アイテム)の所持数
	public static int GarlicNum { get; private set; }
	// 応援を呼んだか
	public static bool IsCoopReq { get; private set; }
	// 今の満足度と最大値、満足したか、自分がもてなしに参加したか
	public static int Mnzk { get; private set; }
	public static int MaxMnzk { get; private set; }
	public static bool IsWin { get; private set; }
	public static bool IsEnt { get; private set; }
	public static AttackUser[] AttackUsers { get; private set; }
	public static WorkingLabor[] WorkingLabors { get; private set; }

	public static APIBossBossInsInfo Exec(IAPIBaseEventHandler iHandler, string iEncRId, string iRBInsId)
	{
		return Create<APIBossBossInsInfo>(iHandler, CreateParams("enc_rid", iEncRId, "rb_ins_id", iRBInsId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/boss_ins_info.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The guest's state comes first; then the servers, the one who gave the most satisfaction at
	/// the head; then the staff bonuses. Each list is a count and its items.
	/// </summary>
	protected override void process()
	{
		GarlicNum = GetIntParam();
		IsCoopReq = GetBoolParam();
		Mnzk = GetIntParam();
		MaxMnzk = GetIntParam();
		IsWin = GetBoolParam();
		IsEnt = GetBoolParam();
		int lUserNum = GetIntParam();
		AttackUsers = new AttackUser[lUserNum];
		for (int i = 0; i < lUserNum; i++)
		{
			AttackUser lUser = new AttackUser();
			lUser.RId = GetStrParam();
			lUser.Name = GetStrParam();
			lUser.AttackCount = GetIntParam();
			lUser.TotalMnzk = GetIntParam();
			AttackUsers[i] = lUser;
		}
		int lLaborNum = GetIntParam();
		WorkingLabors = new WorkingLabor[lLaborNum];
		for (int i = 0; i < lLaborNum; i++)
		{
			WorkingLabor lLabor = new WorkingLabor();
			lLabor.LaborId = GetStrParam();
			lLabor.MotenashiBonus = GetIntParam();
			WorkingLabors[i] = lLabor;
		}
	}
}
