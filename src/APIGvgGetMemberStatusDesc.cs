/// <summary>
/// Fetches one member's status, chosen by gvg_ins_id and rid, and stores the reply in static
/// properties. process reads, in order, the identity strings, ratama and merit points, the bowl
/// with its counted toppings, the total umasa, a comma-split avatar list and the counted labor
/// entries. Each later process replaces all stored values.
/// </summary>
public class APIGvgGetMemberStatusDesc : APIBase
{
	protected override string GetUrl() { return URLs.AddHost("/ramen-game/gvg/get_member_status_desc.api"); }

	protected override bool NeedEncoded()
	{
		return false;
	}

	public struct ToppingItem
	{
		/** トッピングID */
		public string ToppingId;
		/** 配置位置 */
		public int Pos;
	}

	public struct LaborItem
	{
		/** 家業ID */
		public string LaborId;
		/** 家業のレベル */
		public int LaborLevel;
		/** 最大Lvかどうか */
		public bool IsMaxLevel;
	}

	public static string RId { get; private set; }
	public static string MUId { get; private set; }
	public static string GroupId { get; private set; }
	public static string TeamId { get; private set; }
	public static int Ratama { get; private set; }
	public static int MeritPt { get; private set; }
	public static string SoupId { get; private set; }
	public static string Noodle { get; private set; }
	public static int ToppingNum { get; private set; }
	public static ToppingItem[] ToppingItems { get; private set; }
	public static int TotalUmasa { get; private set; }
	public static string[] AvatarIds { get; private set; }
	public static int LaborNum { get; private set; }
	public static LaborItem[] LaborItems { get; private set; }

	/// <summary>
	/// Both ids are sent unchanged as the gvg_ins_id and rid parameters.
	/// </summary>
	public static APIGvgGetMemberStatusDesc Exec(IAPIBaseEventHandler iHandler, string gvg_ins_id, string rid)
	{
		return Create<APIGvgGetMemberStatusDesc>(iHandler, CreateParams(
					"gvg_ins_id",	gvg_ins_id,
					"rid",			rid
			));
	}

	protected override void process()
	{
		RId			= GetStrParam();
		MUId		= GetStrParam();
		GroupId		= GetStrParam();
		TeamId		= GetStrParam();
		Ratama		= GetIntParam();
		MeritPt		= GetIntParam();
		SoupId		= GetStrParam();
		Noodle		= GetStrParam();
		ToppingNum	= GetIntParam();

		ToppingItems	= new ToppingItem[ToppingNum];
		for (int _idx = 0; _idx < ToppingNum; _idx++) {
			ToppingItem item;
			item.ToppingId			= GetStrParam();
			item.Pos				= GetIntParam();
			ToppingItems[_idx]	= item;
		}

		TotalUmasa		= GetIntParam();
		// Unlike the counted lists, the avatar ids arrive as one value split on commas, so no
		// count precedes them.
		AvatarIds		= GetArrayParam(",");
		LaborNum		= GetIntParam();
		// Each labor entry takes three reads, id, level and max-level flag. A LaborNum of zero
		// leaves an empty array, and a negative one throws OverflowException.
		LaborItems		= new LaborItem[LaborNum];

		for (int _idx = 0; _idx < LaborNum; _idx++) {
			LaborItem item;
			item.LaborId			= GetStrParam();
			item.LaborLevel			= GetIntParam();
			item.IsMaxLevel			= GetBoolParam();
			LaborItems[_idx]	= item;
		}
	}
}
