/// <summary>
/// boss/boss_ins_list スペシャルゲストが来ている店(ボスインスタンス)一覧取得
/// </summary>
public class APIBossBossInsList : APIBase
{
	/// <summary>
	/// One boss instance, filled by sixteen reads in the order the fields are declared.
	/// </summary>
	public struct EncountItem
	{
		// 自分の店で発見したか
		public bool IsOwn;
		// 発見者
		public string EncRId;
		/// <summary>
		/// The finder's name, read right after EncRId.
		/// </summary>
		public string EncName;
		public string RBCRId;
		public string RBInsId;
		public string RBName;
		public int Phase;
		public int Attribute;
		public int RBLevel;
		public int Mnzk;
		public int MaxMnzk;
		/// <summary>
		/// EncountDate and EscapeDate are read as longs, like the dates in APIBossBossStatus.
		/// </summary>
		public long EncountDate;
		public long EscapeDate;
		public bool IsWin;
		public bool IsEnt;
		public bool IsRecvPrize;
	}

	// ガチャポイント、マンプクポイント
	public static int GachaP { get; private set; }
	public static int ManpukuP { get; private set; }
	/// <summary>
	/// Equals EncountItems.Length after process; both are static and replaced on the next call.
	/// </summary>
	public static int EncountNum { get; private set; }
	public static EncountItem[] EncountItems { get; private set; }

	/// <summary>
	/// rb_id names the boss whose instances are listed.
	/// </summary>
	public static APIBossBossInsList Exec(IAPIBaseEventHandler iHandler, string iRBId)
	{
		return Create<APIBossBossInsList>(iHandler, CreateParams("rb_id", iRBId));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/boss/boss_ins_list.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// The two point totals come before the count, so they are set even when there are no
	/// instances.
	/// </summary>
	protected override void process()
	{
		GachaP = GetIntParam();
		ManpukuP = GetIntParam();
		EncountNum = GetIntParam();
		EncountItems = new EncountItem[EncountNum];
		for (int i = 0; i < EncountNum; i++)
		{
			EncountItem lItem = new EncountItem();
			// Reads run in struct order: strings, then ints, two longs, and three flags at the
			// end.
			lItem.IsOwn = GetBoolParam();
			lItem.EncRId = GetStrParam();
			lItem.EncName = GetStrParam();
			lItem.RBCRId = GetStrParam();
			lItem.RBInsId = GetStrParam();
			lItem.RBName = GetStrParam();
			lItem.Phase = GetIntParam();
			lItem.Attribute = GetIntParam();
			lItem.RBLevel = GetIntParam();
			lItem.Mnzk = GetIntParam();
			lItem.MaxMnzk = GetIntParam();
			lItem.EncountDate = GetLongParam();
			lItem.EscapeDate = GetLongParam();
			lItem.IsWin = GetBoolParam();
			lItem.IsEnt = GetBoolParam();
			lItem.IsRecvPrize = GetBoolParam();
			EncountItems[i] = lItem;
		}
	}
}
