/*
 * Holds one friend's shop as read from the static APIOperationGetFriendShopDirect fields. SetUp
 * copies the scalar values, builds avatar part paths through URLs.GetAvatarPath, and rebuilds the
 * labor, ramen and training-history collections. It also replaces the static
 * AvatarBuilder.FriendAvatarItems array with the friend's NPC entries, so calling SetUp changes
 * state shared beyond this object.
 */
using System.Collections.Generic;

/*
 * フレンド情報
 */
public class FriendStatus {
	/// <summary>
	/// Collections are created once here and are only cleared and refilled by SetUp, so references
	/// held elsewhere keep pointing at the live collections.
	/// </summary>
	public FriendStatus() {
        AvatarParts = new List<string>();
		LaborWorkSlot = new LaborWorkSlot();
		RamenSlot = new RamenSlot();
		TrainingHistoryList = new List<ItemTrainingHistory>();
	}

	// フレンドユーザーID
	public string FriendRId { get; private set;}
	// フレンドのプラットフォームのMUID
	public string FriendMUId { get; private set;}
	// フレンドのユーザー名
	public string FriendName { get; private set;}

	// フレンドのユーザーレベル
	public int UserLevel { get; private set;}
	// フレンドのユーザーグレード
	public int UserGrade { get; private set;}

	// フレンドのショップID
	public string ShopId { get; private set;}
	// フレンドのショップ名
	public string ShopName { get; private set;}
	// フレンドのショップレベル
	public int ShopLevel { get; private set;}
	// フレンドのショップテンプレートID
	public string ShopTemplateId { get; private set;}
	// フレンドのショップに並ぶアイテム配置
	public string LayoutData { get; private set;}

	// フレンドのアバター
	public string[] AvatarData { get; private set;}

	// フレンドが雇っているワーカー
	public string[] LaborWorkList { get; private set;}

	// ラーメンスロット数.
	public int RamenSlotNum { get; private set;}

	public bool IsFriendMax { get; private set;}

	public RamenSlot RamenSlot { get; private set;}
	public LaborWorkSlot LaborWorkSlot { get; private set;}
	public List<string> AvatarParts { get; private set;}

	public string Status { get; set;}

	public List<ItemTrainingHistory> TrainingHistoryList { get; private set;}

	// 初期化.
	public void SetUp() {
		FriendRId = APIOperationGetFriendShopDirect.FriendRId;
		FriendMUId = APIOperationGetFriendShopDirect.FriendMUId;
		FriendName = APIOperationGetFriendShopDirect.FriendName;

		UserLevel = APIOperationGetFriendShopDirect.UserLevel;
		UserGrade = APIOperationGetFriendShopDirect.UserGrade;

		ShopId = APIOperationGetFriendShopDirect.ShopId;
		ShopName = APIOperationGetFriendShopDirect.ShopName;
		ShopLevel = APIOperationGetFriendShopDirect.ShopLevel;
		ShopTemplateId = APIOperationGetFriendShopDirect.ShopTemplateId;
		LayoutData = APIOperationGetFriendShopDirect.LayoutData;

		AvatarData = APIOperationGetFriendShopDirect.AvatarData;

		RamenSlotNum = APIOperationGetFriendShopDirect.RamenSlotNum;

		Status = APIOperationGetFriendShopDirect.FriendStatus;

		IsFriendMax = APIOperationGetFriendShopDirect.IsFriendMax;

		string[] av = APIOperationGetFriendShopDirect.AvatarData;
		// Cleared first so each SetUp leaves exactly ten entries, in the order of the Add calls
		// below.
		AvatarParts.Clear();
		// 体
		AvatarParts.Add(URLs.GetAvatarPath(av, 0, string.Empty));
		// 靴
		AvatarParts.Add(URLs.GetAvatarPath(av, 0, "11"));
		// 靴下
		AvatarParts.Add(URLs.GetAvatarPath(av, 0, "12"));
		// ズボン
		AvatarParts.Add(URLs.GetAvatarPath(av, 1, string.Empty));
		// シャツ
		AvatarParts.Add(URLs.GetAvatarPath(av, 2, string.Empty));
		// えり巻
		AvatarParts.Add(URLs.GetAvatarPath(av, 3, string.Empty));
		// アタマ
		AvatarParts.Add(URLs.GetAvatarPath(av, 4, string.Empty));
		// 頭アクセサリ
        AvatarParts.Add(URLs.GetAvatarPath(av, 5, string.Empty));
		// メガネ
		AvatarParts.Add(URLs.GetAvatarPath(av, 6, string.Empty));
		// マスク
		AvatarParts.Add(URLs.GetAvatarPath(av, 7, string.Empty));

		// レバーワークスロット
		LaborWorkSlot.Clear();
		for (int i = 0, n = APIOperationGetFriendShopDirect.LaborWorkNum; i < n; ++i) {
			APIOperationGetFriendShopDirect.LaborWork laborWork = APIOperationGetFriendShopDirect.LaborWorks[i];
			// Entries with an empty LaborId are skipped, but slot numbers still come from the
			// array index, so gaps remain. If index 0 is empty and index 1 filled, the only slot
			// added has number 2.
			if (!string.IsNullOrEmpty(laborWork.LaborId)) {
				this.LaborWorkSlot.Add(new SlotItemLaborWork(i + 1, laborWork));
			}
		}

		// ラーメンスロット
		RamenSlot.Clear();
		// Loops RamenSlotNum times, so RamenSlots must hold that many entries. Each slot number
		// comes from the entry's own SlotNum, not from the index.
		for (int i = 0, n = APIOperationGetFriendShopDirect.RamenSlotNum; i < n; ++i) {
			this.RamenSlot.Add(new SlotItemRamen(APIOperationGetFriendShopDirect.RamenSlots[i]));
		}

		// さくら吉さん・ちづるさんのアバター用
		APIOperationGetFriendShopDirect.NPC[] npc = APIOperationGetFriendShopDirect.NPCs;
		// A fresh array sized to the NPC count replaces the shared static one, so items from a
		// previously viewed friend do not remain.
		AvatarBuilder.FriendAvatarItems = new APIAvatarNPCAvatar.AvatarItem[ npc.Length ];
		for( int i = 0, n = npc.Length; i < n; ++i ) {
			APIAvatarNPCAvatar.AvatarItem item = new APIAvatarNPCAvatar.AvatarItem();
			item.ItemId = npc[i].NPCId;
			item.Weight = npc[i].NPCWeight;
			AvatarBuilder.FriendAvatarItems[i] = item;
		}

		//稽古履歴取得（2014/9/26 追加）
		TrainingHistoryList.Clear();
		// The list was cleared just above, so it holds only this friend's TrainingSeqNum entries.
		for (int i = 0, n = APIOperationGetFriendShopDirect.TrainingSeqNum; i < n; ++i) {
			TrainingHistoryList.Add(ItemTrainingHistory.CreateFriendTrainingHistory(APIOperationGetFriendShopDirect.TrainingSeqs[i]));
		}
	}
}
