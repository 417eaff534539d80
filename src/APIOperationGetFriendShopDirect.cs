/*
 * Fetches a friend's shop and parses the reply into static properties. The request identifies the
 * friend and the target shop and user. process walks a fixed sequence: profile and shop fields,
 * then count-prefixed lists of labor entries, ramen slots, training sequences and NPCs. The ramen
 * slots and training sequences each hold a further count-prefixed sub-list. Each Get*Param call
 * consumes the next response value, so every count must be read before its items and the field
 * order must match the server's.
 */
using UnityEngine;

public class APIOperationGetFriendShopDirect : APIBase
{
	public struct Area
	{
		public int PrefNum;
	}

	public struct LaborWork
	{
		public string LaborId;

		public int Service;
	}

	public struct NPC
	{
		public string NPCId;

		public int NPCWeight;
	}

	public struct RamenSlot
	{
		public string RamenId;

		public int SlotNum;

		public string RamenName;

		public int Price;

		public int Umasa;

		public string SoupId;

		public string NoodleId;

		public int ToppingNum;

		public Topping[] Toppings;
	}

	public struct Topping
	{
		public string[] ToppingParam;
	}

	public struct TrainingSeq
	{
		public string SeqId;

		public int TrainingType;

		public bool IsClear;

		public bool IsCmpClear;

		public int AreaCrearCnt;

		public int AreaCmpClearCnt;

		public int PrefClearCnt;

		public int PrefCmpClearCnt;

		public int TClearCnt;

		public int AreaNum;

		public Area[] Areas;
	}

	public static APIOperationGetFriendShopDirect Exec(APIBase.IAPIBaseEventHandler iHandler, string frid, string tgt_shop_id, string tgt_muid)
	{
		// The parameters are passed as alternating key and value strings, giving three pairs here.
		// The first key comes from FRIEND_ID_KEY and the other two are literal names.
		return Create<APIOperationGetFriendShopDirect>(iHandler, CreateParams(new string[6] { FRIEND_ID_KEY, frid, "tgt_shop_id", tgt_shop_id, "tgt_muid", tgt_muid }));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_friend_shop_direct.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static string FriendRId
	{
		get;
		private set;
	}

	public static string FriendMUId
	{
		get;
		private set;
	}

	public static string FriendName
	{
		get;
		private set;
	}

	public static int UserLevel
	{
		get;
		private set;
	}

	public static int UserGrade
	{
		get;
		private set;
	}

	public static string ShopId
	{
		get;
		private set;
	}

	public static string ShopName
	{
		get;
		private set;
	}

	public static int ShopLevel
	{
		get;
		private set;
	}

	public static string ShopTemplateId
	{
		get;
		private set;
	}

	public static string LayoutData
	{
		get;
		private set;
	}

	public static string[] AvatarData
	{
		get;
		private set;
	}

	public static int LaborWorkNum
	{
		get;
		private set;
	}

	public static int RamenSlotNum
	{
		get;
		private set;
	}

	public static string FriendStatus
	{
		get;
		private set;
	}

	public static bool IsFriendMax
	{
		get;
		private set;
	}

	public static int TrainingSeqNum
	{
		get;
		private set;
	}

	public static int NPCNum
	{
		get;
		private set;
	}

	public static LaborWork[] LaborWorks
	{
		get;
		private set;
	}

	public static RamenSlot[] RamenSlots
	{
		get;
		private set;
	}

	public static TrainingSeq[] TrainingSeqs
	{
		get;
		private set;
	}

	public static NPC[] NPCs
	{
		get;
		private set;
	}

	protected override void process()
	{
		FriendRId = GetStrParam();
		FriendMUId = GetStrParam();
		FriendName = GetStrParam();
		UserLevel = GetIntParam();
		UserGrade = GetIntParam();
		ShopId = GetStrParam();
		ShopName = GetStrParam();
		ShopLevel = GetIntParam();
		ShopTemplateId = GetStrParam();
		LayoutData = GetStrParam();
		// Avatar data arrives as one comma-separated value and is split into parts.
		AvatarData = GetArrayParam(",");
		LaborWorkNum = GetIntParam();
		// The list is sized from the count just read, and each labor entry consumes two values: an
		// id and a service number.
		LaborWorks = new LaborWork[LaborWorkNum];
		for (int i = 0; i < LaborWorkNum; i++)
		{
			LaborWork obj = default(LaborWork);
			obj.LaborId = GetStrParam();
			obj.Service = GetIntParam();
			LaborWorks[i] = obj;
		}
		RamenSlotNum = GetIntParam();
		RamenSlots = new RamenSlot[RamenSlotNum];
		// Each slot consumes eight scalar values followed by its toppings. For example, two slots
		// with 1 and 3 toppings read 16 scalars plus 4 topping values.
		for (int j = 0; j < RamenSlotNum; j++)
		{
			RamenSlot obj2 = default(RamenSlot);
			obj2.RamenId = GetStrParam();
			obj2.SlotNum = GetIntParam();
			obj2.RamenName = GetStrParam();
			obj2.Price = GetIntParam();
			obj2.Umasa = GetIntParam();
			obj2.SoupId = GetStrParam();
			obj2.NoodleId = GetStrParam();
			obj2.ToppingNum = GetIntParam();
			// The topping count belongs to this slot only, so each slot gets its own array, and a
			// count of 0 leaves that array empty.
			obj2.Toppings = new Topping[obj2.ToppingNum];
			for (int k = 0; k < obj2.ToppingNum; k++)
			{
				Topping obj3 = default(Topping);
				// A topping is a single comma-separated value split into its parameters, not
				// separate fields.
				obj3.ToppingParam = GetArrayParam(",");
				obj2.Toppings[k] = obj3;
			}
			RamenSlots[j] = obj2;
		}
		FriendStatus = GetStrParam();
		// Friend status and the friend-limit flag sit between the ramen slots and the training
		// list, so they must be read at exactly this point.
		IsFriendMax = GetBoolParam();
		TrainingSeqNum = GetIntParam();
		// Each training sequence reads two booleans and eight integers, then its own list of area
		// numbers.
		TrainingSeqs = new TrainingSeq[TrainingSeqNum];
		for (int l = 0; l < TrainingSeqNum; l++)
		{
			TrainingSeq obj4 = default(TrainingSeq);
			obj4.SeqId = GetStrParam();
			obj4.TrainingType = GetIntParam();
			obj4.IsClear = GetBoolParam();
			obj4.IsCmpClear = GetBoolParam();
			obj4.AreaCrearCnt = GetIntParam();
			obj4.AreaCmpClearCnt = GetIntParam();
			obj4.PrefClearCnt = GetIntParam();
			obj4.PrefCmpClearCnt = GetIntParam();
			obj4.TClearCnt = GetIntParam();
			obj4.AreaNum = GetIntParam();
			// The area count is per sequence. A sequence with AreaNum 2 reads two more integers
			// before the next sequence's id.
			obj4.Areas = new Area[obj4.AreaNum];
			for (int i2 = 0; i2 < obj4.AreaNum; i2++)
			{
				Area obj5 = default(Area);
				obj5.PrefNum = GetIntParam();
				obj4.Areas[i2] = obj5;
			}
			TrainingSeqs[l] = obj4;
		}
		// NPCs are the last section, and each one consumes an id and a weight.
		NPCNum = GetIntParam();
		NPCs = new NPC[NPCNum];
		for (int m = 0; m < NPCNum; m++)
		{
			NPC obj6 = default(NPC);
			obj6.NPCId = GetStrParam();
			obj6.NPCWeight = GetIntParam();
			NPCs[m] = obj6;
		}
	}
}
