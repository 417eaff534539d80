/// <summary>
/// Requests the gacha list for a given gtype and sub_id and decodes the reply into static arrays.
/// Exec builds the request through Create with two string parameters. process then reads the reply
/// strictly in sequence: a gacha count, then each gacha with its nested payment entries, then a
/// second count and its ConcItem entries. Each read takes no key, so the order of the assignments
/// in process is the layout the reply must follow. Results live in static properties, so every
/// processed reply replaces what an earlier one left, and callers read them from the class rather
/// than the instance.
/// </summary>
public class APIGacha2GetGachaList : APIBase
{
	/** ガチャ種別：店内ガチャ */
	public const int GACHA_TYPE_SHOP = 1;
	/** ガチャ種別：戦闘ガチャ */
	public const int GACHA_TYPE_BATTLE = 2;
	/** ガチャ種別：ボスガチャ */
	public const int GACHA_TYPE_BOSS = 3;
	/** ガチャ種別：感謝ガチャ */
	public const int GACHA_TYPE_THANKS = 4;
	/** ガチャ種別：2人専用ガチャ */
	public const int GACHA_TYPE_NINNIKU = 5;
	/** ガチャ種別：店主体力ガチャ */
	public const int GACHA_TYPE_LEVELUP = 7;
	/** ガチャ種別：ラーメン塔建設ガチャ */
	public const int GACHA_TYPE_RAMENTOWER_KENSETSU = 8;

	protected override string GetUrl() { return URLs.AddHost("/ramen-game/gacha2/get_gacha_list.api"); }

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// One gacha entry as filled by process. The local is declared without initialisation and every
	/// field is assigned before it is stored, so a field added here needs a matching read in
	/// process or the code fails definite-assignment checks.
	/// </summary>
	public struct GachaItem
	{
		/** ガチャID */
		public string GachaId;
		/** ガチャ名称 */
		public string Caption;
		/** ガチャ説明文 */
		public string Description;
		/** 表示フラグ */
		public bool IsDisplay;
		/** 報酬ガチャID */
		public string BonusGachaId;
		/** 報酬ガチャ分割数 */
		public int BonusGachaNum;
		/** 手数料数 */
		public int WayNum;
		/** 手数料情報リスト */
		public WayItem[] WayItems;
		/** ガチャステータス */
		public int Status;
		/** 個人回数 */
		public int CurDrawCount;
		/** 表示フラグ */
		public bool IsDispCount;
		/** 開催期間開始 */
		public long PeriodBegin;
		/** 開催期間終了 */
		public long PeriodEnd;
		/** 個人上限 */
		public int MaxCount;
		/** 全体回数 */
		public int GcurDrawCount;
		/** 全体上限 */
		public int GMaxCount;
		/** 最低レベル */
		public int MinLevel;
		/** 最大レベル */
		public int MaxLevel;
		/** タブ名 */
		public int TabName;
		/** グループID */
		public string GroupId;
		/** 特別フラグ */
		public bool IsSpecial;
		/** 一日の回数上限 */
		public int DrawItemCount;
		/** ボックスフラグ */
		public bool IsBox;
		/** ボックスリセットモード */
		public int BoxResetMode;
		/** ボックス報酬ID */
		public string BoxRewardId;
		/** ボックス回数 */
		public int BoxDrawCount;
		/** ボックス残り回数 */
		public int BoxRemain;
	}

	/// <summary>
	/// One payment option of a gacha. WayNum of these sit between BonusGachaNum and Status in the
	/// reply for each gacha.
	/// </summary>
	public struct WayItem
	{
		/** ポイント種別 */
		public int PointType;
		/** 価格 */
		public int Price;
		/** タイプID */
		public string TypeId;
		/** アイテムID */
		public string ItemId;
		/** 所持数 */
		public int OwnNum;
	}

	public struct ConcItem
	{
		/** コングラ獲得の抽選確率のID */
		public string ConcId;
		/** コングラ問題書IDか、コングラ解答書ID */
		public string ConcTicketId;
		/** コングラ問題書の所持数か、コングラ解答書の所持数 */
		public int ConcTicketNum;
		/** コングラ用チケット配布期間開始期間 */
		public long ConcBeginDate;
		/** コングラ用チケット配布期間終了期間 */
		public long ConcEndData;
		/** コングラートリソース */
		public string ConcResource;
	}

	/** 店内ガチャ商品数 */
	public static int GachaNum { get; private set; }
	/// <summary>
	/// Length always equals GachaNum, and the array is replaced rather than appended to on each
	/// process.
	/// </summary>
	public static GachaItem[] GachaItems { get; private set; }
	/** 現在のコングラガチャの有無 */
	public static int ConcNum { get; private set; }
	public static ConcItem[] ConcItems { get; private set; }

	/// <summary>
	/// gtype is sent as its decimal string, e.g. 3 becomes "3"; sub_id is passed through as given.
	/// </summary>
	public static APIGacha2GetGachaList Exec(IAPIBaseEventHandler iHandler
				, int gtype
				, string sub_id)
	{
		return Create<APIGacha2GetGachaList>(iHandler, CreateParams(
					"gtype", gtype.ToString()
					, "sub_id", sub_id
			));
	}

	protected override void process()
	{
		// The count sizes the array right away. Zero yields an empty array and skips the loop, and
		// a negative value makes the array creation throw OverflowException.
		GachaNum		= GetIntParam();
		GachaItems		= new GachaItem[GachaNum];
		for (int _idx = 0; _idx < GachaNum; _idx++) {
			GachaItem item;
			item.GachaId	= GetStrParam();
			item.Caption	= GetStrParam();
			item.Description		= GetStrParam();
			item.IsDisplay	= GetBoolParam();
			item.BonusGachaId	= GetStrParam();
			item.BonusGachaNum	= GetIntParam();
			item.WayNum	= GetIntParam();
			// Each gacha carries its own WayNum read just before the list. The nested loop must
			// finish before Status is read, because the payment entries lie between them in the
			// reply.
			item.WayItems	= new WayItem[item.WayNum];
			for (int __idx = 0; __idx < item.WayNum; __idx++) {
				WayItem subItem;
				subItem.PointType	= GetIntParam();
				subItem.Price	= GetIntParam();
				subItem.TypeId	= GetStrParam();
				subItem.ItemId	= GetStrParam();
				subItem.OwnNum	= GetIntParam();
				item.WayItems[__idx]	= subItem;
			}
			item.Status	= GetIntParam();
			item.CurDrawCount	= GetIntParam();
			item.IsDispCount	= GetBoolParam();
			item.PeriodBegin	= GetLongParam();
			item.PeriodEnd	= GetLongParam();
			item.MaxCount	= GetIntParam();
			item.GcurDrawCount	= GetIntParam();
			item.GMaxCount	= GetIntParam();
			item.MinLevel	= GetIntParam();
			item.MaxLevel	= GetIntParam();
			item.TabName	= GetIntParam();
			item.GroupId	= GetStrParam();
			item.IsSpecial	= GetBoolParam();
			item.DrawItemCount	= GetIntParam();
			item.IsBox	= GetBoolParam();
			item.BoxResetMode	= GetIntParam();
			item.BoxRewardId	= GetStrParam();
			item.BoxDrawCount	= GetIntParam();
			item.BoxRemain	= GetIntParam();
			GachaItems[_idx]	= item;
		}
		// The conc section starts only after the last gacha has been fully read, so any change to
		// the gacha reads above shifts every value read here.
		ConcNum		= GetIntParam();
		ConcItems	= new ConcItem[ConcNum];
		for (int _idx = 0; _idx < ConcNum; _idx++) {
			ConcItem item;
			item.ConcId	= GetStrParam();
			item.ConcTicketId	= GetStrParam();
			item.ConcTicketNum	= GetIntParam();
			item.ConcBeginDate	= GetLongParam();
			item.ConcEndData	= GetLongParam();
			item.ConcResource	= GetStrParam();
			ConcItems[_idx]	= item;
		}
	}
}
