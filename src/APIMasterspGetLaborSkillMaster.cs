/// <summary>
/// mastersp/get_labor_skill_master 労働力スキルマスター取得
/// </summary>
public class APIMasterspGetLaborSkillMaster : APIBase
{
	/// <summary>
	/// result
	/// </summary>
	public struct LaborSkillItem
	{
		public string ItemId;
		public bool IsDisplay;
		public string Name;
		public string Description;
		public int SkillType;
		public int Target;
		public int CmdType;
		public string Cmd;
		public int SkillType2;
		public int Target2;
		public int CmdType2;
		public string Cmd2;
		public int TermType;
		public string StartTerm;
		public string EndTerm;
		public bool IsConsumable;
		public int ConsumeType;
		public int ConsumeValue;
		public long ConsumeInDate;
		public long ConsumeOutDate;
	}
	/// <summary>
	/// ListSize, LaborSkillItems and LaborSkillHash are static and are overwritten by each run of
	/// process.
	/// </summary>
	public static int ListSize { get; private set; }
	public static string LaborSkillHash { get; private set; }
	public static APIMasterspGetLaborSkillMaster.LaborSkillItem[] LaborSkillItems { get; private set; }

	/// <summary>
	/// constructor
	/// </summary>
	public APIMasterspGetLaborSkillMaster() : base()
	{
	}

	/// <summary>
	/// Takes only the event handler; CreateParams gets no key/value pairs.
	/// </summary>
	public static APIMasterspGetLaborSkillMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetLaborSkillMaster>(iHandler, CreateParams());
	}

	/// <summary>
	/// get url
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_labor_skill_master.api");
	}

	/// <summary>
	/// NeedEncoded
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// process
	/// </summary>
	protected override void process()
	{
		// result
		ListSize = GetIntParam();
		// Sized from the count read just above; if that count is zero, the loop body never runs.
		LaborSkillItems = new APIMasterspGetLaborSkillMaster.LaborSkillItem[ListSize];
		for (int i = 0; i < ListSize; i++)
		{
			LaborSkillItem temp = new LaborSkillItem();
			temp.ItemId = GetStrParam();
			// IsDisplay and IsConsumable are read with GetBoolParam, so the reply must carry a
			// value GetBoolParam accepts at those two positions.
			temp.IsDisplay = GetBoolParam();
			temp.Name = GetStrParam();
			temp.Description = GetStrParam();
			temp.SkillType = GetIntParam();
			temp.Target = GetIntParam();
			temp.CmdType = GetIntParam();
			temp.Cmd = GetStrParam();
			// A second skill block follows the first in the same shape: type, target, command
			// type, then command string.
			temp.SkillType2 = GetIntParam();
			temp.Target2 = GetIntParam();
			temp.CmdType2 = GetIntParam();
			temp.Cmd2 = GetStrParam();
			temp.TermType = GetIntParam();
			// StartTerm and EndTerm are read as strings, while ConsumeInDate and ConsumeOutDate
			// are read as long, so each field keeps its own reader call.
			temp.StartTerm = GetStrParam();
			temp.EndTerm = GetStrParam();
			temp.IsConsumable = GetBoolParam();
			temp.ConsumeType = GetIntParam();
			temp.ConsumeValue = GetIntParam();
			temp.ConsumeInDate = GetLongParam();
			temp.ConsumeOutDate = GetLongParam();

			LaborSkillItems[i] = temp;
		}
		// Read only after all ListSize records, so a wrong count moves this hash read onto record
		// data.
		LaborSkillHash = GetStrParam();
	}
}
