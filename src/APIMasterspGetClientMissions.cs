/// <summary>
/// mastersp/get_client_missions クライアントミッションマスター取得
/// </summary>
public class APIMasterspGetClientMissions : APIBase
{
	/// <summary>
	/// 報酬
	/// </summary>
	public struct Item
	{
		/// <summary>
		/// A reward entry, read as two strings, an int and a bool. IsSecret is stored as sent, and
		/// nothing here acts on it.
		/// </summary>
		public string TypeId;
		public string ItemId;
		public int Num;
		public bool IsSecret;
	}

	/// <summary>
	/// A wrapper for one line of start scenario text. The array of these follows StartScenarioNum
	/// in each mission.
	/// </summary>
	public struct StartScenario
	{
		public string StartScenarioText;
	}

	public struct FinScenario
	{
		public string FinScenarioText;
	}

	/// <summary>
	/// StartScenarioNum, FinScenarioNum and ItemNum each equal the length of the array that follows
	/// them, because process sizes each array from its count.
	/// </summary>
	public struct Missions
	{
		public string MissionId;
		public int OrderNum;
		public bool IsVisible;
		public string HeadLine;
		public string ClearExpr;
		public string Title;
		public string Caption;
		public string ClearText;
		public bool IsLimited;
		/// <summary>
		/// Dates are longs and StartTime and EndTime are strings, both stored as sent with no
		/// conversion.
		/// </summary>
		public long StartDate;
		public long EndDate;
		public int DayOfWeek;
		public string StartTime;
		public string EndTime;
		public bool IsReset;
		public long MinLevel;
		public long MaxLevel;
		public string ParentMissionId;
		public bool IsPlayScenario;
		public int StartScenarioNum;
		public StartScenario[] StartScenarios;
		public int FinScenarioNum;
		public FinScenario[] FinScenarios;
		public int ItemNum;
		public Item[] Items;
	}

	/// <summary>
	/// MissionNum equals the length of MissionItems after a parse, and the next response replaces
	/// both.
	/// </summary>
	public static int MissionNum { get; private set; }
	public static Missions[] MissionItems { get; private set; }

	public static APIMasterspGetClientMissions Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIMasterspGetClientMissions>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/mastersp/get_client_missions.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Each mission's scenarios and rewards follow their own count inside the mission.
	/// </summary>
	protected override void process()
	{
		// Each mission starts with nineteen fixed values and then three counted lists. Every
		// nested count must be read before its items, or the next mission starts at the wrong
		// value.
		MissionNum = GetIntParam();
		MissionItems = new Missions[MissionNum];
		for (int i = 0; i < MissionNum; i++)
		{
			Missions lMission = new Missions();
			lMission.MissionId = GetStrParam();
			lMission.OrderNum = GetIntParam();
			lMission.IsVisible = GetBoolParam();
			lMission.HeadLine = GetStrParam();
			lMission.ClearExpr = GetStrParam();
			lMission.Title = GetStrParam();
			lMission.Caption = GetStrParam();
			lMission.ClearText = GetStrParam();
			lMission.IsLimited = GetBoolParam();
			lMission.StartDate = GetLongParam();
			lMission.EndDate = GetLongParam();
			lMission.DayOfWeek = GetIntParam();
			lMission.StartTime = GetStrParam();
			lMission.EndTime = GetStrParam();
			lMission.IsReset = GetBoolParam();
			lMission.MinLevel = GetLongParam();
			lMission.MaxLevel = GetLongParam();
			lMission.ParentMissionId = GetStrParam();
			lMission.IsPlayScenario = GetBoolParam();
			// The start scenario count is followed by that many text strings. A zero count gives
			// an empty array, and the fin scenario count becomes the next value read.
			lMission.StartScenarioNum = GetIntParam();
			lMission.StartScenarios = new StartScenario[lMission.StartScenarioNum];
			for (int j = 0; j < lMission.StartScenarioNum; j++)
			{
				// The field is set directly on the array element, which works because elements of
				// a struct array are variables, not copies.
				lMission.StartScenarios[j].StartScenarioText = GetStrParam();
			}
			lMission.FinScenarioNum = GetIntParam();
			lMission.FinScenarios = new FinScenario[lMission.FinScenarioNum];
			for (int j = 0; j < lMission.FinScenarioNum; j++)
			{
				lMission.FinScenarios[j].FinScenarioText = GetStrParam();
			}
			// Rewards come last, after both scenario lists. For example, counts 1, 0 and 2 read
			// one start text, no fin text, then two rewards of four values each.
			lMission.ItemNum = GetIntParam();
			lMission.Items = new Item[lMission.ItemNum];
			for (int j = 0; j < lMission.ItemNum; j++)
			{
				Item lItem = new Item();
				lItem.TypeId = GetStrParam();
				lItem.ItemId = GetStrParam();
				lItem.Num = GetIntParam();
				lItem.IsSecret = GetBoolParam();
				lMission.Items[j] = lItem;
			}
			// The struct is copied into the array only after its nested arrays are filled. Those
			// arrays are references, so the copy shares them.
			MissionItems[i] = lMission;
		}
	}
}
