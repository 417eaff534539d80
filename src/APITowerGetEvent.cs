/// <summary>
/// Fetches the current tower event with an empty parameter set and stores the reply in static
/// properties. process reads them in one fixed order: the entry flag, ids, name and description,
/// the event period, the resource string, the matching, sold-out and encounter flags, and the
/// resource period.
/// </summary>
public class APITowerGetEvent : APIBase
{
	protected override string GetUrl() { return URLs.AddHost("/ramen-game/tower/get_event.api"); }

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static bool IsEntry { get; private set; }
	public static string TowerEventId { get; private set; }
	public static string TowerId { get; private set; }
	public static string EventName { get; private set; }
	public static string EventDesc { get; private set; }
	public static long BeginDate { get; private set; }
	public static long EndDate { get; private set; }
	public static string TowerRes { get; private set; }
	public static bool IsMatching { get; private set; }
	/// <summary>
	/// IsSoldOut and IsEncount alone have public setters, so other code may change them, but the
	/// next process overwrites both with the reply's values.
	/// </summary>
	public static bool IsSoldOut { get; set; }
	public static bool IsEncount { get; set; }
	public static long ResBeginDate { get; private set; }
	public static long ResEndDate { get; private set; }

	public static APITowerGetEvent Exec(IAPIBaseEventHandler iHandler) {
		return Create<APITowerGetEvent>(iHandler, CreateParams(
			));
	}

	protected override void process()
	{
		IsEntry		= GetBoolParam();
		TowerEventId	= GetStrParam();
		TowerId		= GetStrParam();
		EventName	= GetStrParam();
		EventDesc	= GetStrParam();
		BeginDate	= GetLongParam();
		EndDate		= GetLongParam();
		TowerRes	= GetStrParam();
		IsMatching	= GetBoolParam();
		IsSoldOut	= GetBoolParam();
		IsEncount	= GetBoolParam();
		ResBeginDate	= GetLongParam();
		ResEndDate	= GetLongParam();
	}
}
