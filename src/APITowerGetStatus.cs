/// <summary>
/// tower/get_status ラーメン塔でのチームの状況(メンバー、クレーマー、建設アイテム)取得
/// </summary>
public class APITowerGetStatus : APIBase
{
	// クレーマーの好きな物、好きなバイト (Mul は 1/10000、12000 = x1.2)
	public struct EffectItem
	{
		/// <summary>
		/// Read per effect as type, item, then multiplier, in this order.
		/// </summary>
		public string TypeId;
		public string ItemId;
		public int Mul;
	}

	/// <summary>
	/// A labor working against the boss and its MotenashiBonus, read as a pair after the effect
	/// list.
	/// </summary>
	public struct WorkingLabor
	{
		public string LaborId;
		public int MotenashiBonus;
	}

	// 建設アイテム: 塔のラーメンに使うと作業ptが MUL/10000 倍
	public struct BuildItem
	{
		public string TypeID;
		public string ItemID;
		public int MUL;
	}

	/// <summary>
	/// Where one topping sits on a member's ramen: position, angle and drawing order, read in this
	/// order.
	/// </summary>
	public struct Topping
	{
		public string ToppingId;
		public int Pos;
		public int Angle;
		public int ZOrder;
	}

	// チームのメンバーと塔で売っているラーメン
	public struct Member
	{
		public string RId;
		public string Nickname;
		public int Level;
		public long WorkingPt;
		// 並盛クリア順
		public int EntryNum;
		public bool IsBoost;
		// "0" か空はラーメン無し
		public string SoupId;
		public string NoodleId;
		public int Remain;
		public int Sales;
		public int Exp;
		public int TotalUmasa;
		// 完売予想時刻
		public long RamenSoldout;
		/// <summary>
		/// Equals Toppings.Length once the member is read.
		/// </summary>
		public int ToppingNum;
		public Topping[] Toppings;
	}

	/// <summary>
	/// All results are static, so each status call replaces the previous snapshot for every reader.
	/// </summary>
	public static string TowerEventId { get; private set; }
	public static string TeamId { get; private set; }
	public static bool IsMatching { get; private set; }
	public static long BeginLong { get; private set; }
	public static long EndLong { get; private set; }

	// クレーマー(塔のボス)
	public static string TowerBossId { get; private set; }
	public static bool IsEncounter { get; private set; }
	public static string BossInsId { get; private set; }
	public static string BossName { get; private set; }
	public static int Attribute { get; private set; }
	public static int BossLevel { get; private set; }
	public static int Manzk { get; private set; }
	public static int MaxManzk { get; private set; }
	public static long EncountLong { get; private set; }
	public static int EffectItemNum { get; private set; }
	public static EffectItem[] EffectItems { get; private set; }
	/// <summary>
	/// No count property goes with this list; its length is the count the reply gave.
	/// </summary>
	public static WorkingLabor[] WorkingLabors { get; private set; }

	public static int BuildItemNum { get; private set; }
	public static BuildItem[] BuildItems { get; private set; }
	public static int MemberNum { get; private set; }
	public static Member[] Members { get; private set; }

	public static APITowerGetStatus Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APITowerGetStatus>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/tower/get_status.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// Team, then the tower boss with its favourites and staff bonuses, then the build items, then
	/// the members, each member ending with its toppings. Every list is a count and its items.
	/// </summary>
	protected override void process()
	{
		TowerEventId = GetStrParam();
		TeamId = GetStrParam();
		IsMatching = GetBoolParam();
		BeginLong = GetLongParam();
		EndLong = GetLongParam();

		// The boss block is read whether or not IsEncounter is true, so the reply carries it in
		// both cases.
		TowerBossId = GetStrParam();
		IsEncounter = GetBoolParam();
		BossInsId = GetStrParam();
		BossName = GetStrParam();
		Attribute = GetIntParam();
		BossLevel = GetIntParam();
		Manzk = GetIntParam();
		MaxManzk = GetIntParam();
		EncountLong = GetLongParam();
		EffectItemNum = GetIntParam();
		EffectItems = new EffectItem[EffectItemNum];
		for (int i = 0; i < EffectItemNum; i++)
		{
			EffectItem lItem = new EffectItem();
			lItem.TypeId = GetStrParam();
			lItem.ItemId = GetStrParam();
			lItem.Mul = GetIntParam();
			EffectItems[i] = lItem;
		}
		// The labor count is kept only in a local; WorkingLabors.Length holds it afterwards.
		int lLaborNum = GetIntParam();
		WorkingLabors = new WorkingLabor[lLaborNum];
		for (int i = 0; i < lLaborNum; i++)
		{
			WorkingLabor lLabor = new WorkingLabor();
			lLabor.LaborId = GetStrParam();
			lLabor.MotenashiBonus = GetIntParam();
			WorkingLabors[i] = lLabor;
		}

		// Build items follow the boss's labor list directly.
		BuildItemNum = GetIntParam();
		BuildItems = new BuildItem[BuildItemNum];
		for (int i = 0; i < BuildItemNum; i++)
		{
			BuildItem lItem = new BuildItem();
			lItem.TypeID = GetStrParam();
			lItem.ItemID = GetStrParam();
			lItem.MUL = GetIntParam();
			BuildItems[i] = lItem;
		}

		MemberNum = GetIntParam();
		Members = new Member[MemberNum];
		for (int i = 0; i < MemberNum; i++)
		{
			Member lMember = new Member();
			lMember.RId = GetStrParam();
			lMember.Nickname = GetStrParam();
			lMember.Level = GetIntParam();
			lMember.WorkingPt = GetLongParam();
			lMember.EntryNum = GetIntParam();
			lMember.IsBoost = GetBoolParam();
			lMember.SoupId = GetStrParam();
			lMember.NoodleId = GetStrParam();
			lMember.Remain = GetIntParam();
			lMember.Sales = GetIntParam();
			lMember.Exp = GetIntParam();
			lMember.TotalUmasa = GetIntParam();
			lMember.RamenSoldout = GetLongParam();
			// Each member's toppings come right after its own fields, so this count is read before
			// the next member begins.
			lMember.ToppingNum = GetIntParam();
			lMember.Toppings = new Topping[lMember.ToppingNum];
			for (int j = 0; j < lMember.ToppingNum; j++)
			{
				Topping lTopping = new Topping();
				lTopping.ToppingId = GetStrParam();
				lTopping.Pos = GetIntParam();
				lTopping.Angle = GetIntParam();
				lTopping.ZOrder = GetIntParam();
				lMember.Toppings[j] = lTopping;
			}
			// Members[i] gets a copy of the struct, so it is stored only once every field,
			// toppings included, is set.
			Members[i] = lMember;
		}
	}
}
