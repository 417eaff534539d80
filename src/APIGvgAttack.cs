/// <summary>
/// Sends an attack with an instance id, rid, and the chosen soup, noodle and toppings, then decodes
/// the battle result into static properties. process walks the reply in one fixed order: judge
/// entries; the attack-side and defense-side bowls with toppings and base umasa; labor entries for
/// each side, each with a nested skill list; specials for each side. After those come the win flag
/// and totals, user and shop progress, sales, gold, point changes and stamina. The Act and Tgt
/// structs mirror each other but are separate types, so changing one side's layout needs its own
/// edit. All results are static, so each processed reply overwrites the previous one.
/// </summary>
public class APIGvgAttack : APIBase
{
	protected override string GetUrl() { return URLs.AddHost("/ramen-game/gvg/attack.api"); }

	protected override bool NeedEncoded()
	{
		return false;
	}

	/// <summary>
	/// One judgement row, with ActBonus and TgtBonus read as two separate ints for the two sides of
	/// the same judgement.
	/// </summary>
	public struct Judge
	{
		/** 判定ID */
		public string JudgeId;
		/** 判定名称 */
		public string JudgeName;
		/** 攻撃側判定ボーナス */
		public int ActBonus;
		/** 防御側判定ボーナス */
		public int TgtBonus;
		/** 判定解説 */
		public string JudgeMessage;
	}

	/// <summary>
	/// ActTopping and TgtTopping share a layout, an id and then an int position, and process reads
	/// each side the same way.
	/// </summary>
	public struct ActTopping
	{
		/** トッピングID */
		public string ActToppingId;
		/** トッピング位置 */
		public int ActPos;
	}

	public struct TgtTopping
	{
		/** トッピングID */
		public string TgtToppingId;
		/** トッピング位置 */
		public int TgtPos;
	}

	/// <summary>
	/// The skill list is nested, so its own count ActLaborSkillNum is read right before it inside
	/// each labor entry; TgtLabor follows the same pattern.
	/// </summary>
	public struct ActLabor
	{
		/** 家業のID */
		public string ActLaborId;
		/** 味力ボーナス */
		public int ActLaborBonus;
		/** 発動家業習得版数 */
		public int ActLaborSkillNum;
		/** 家業習得スキルリスト */
		public ActLaborSkill[] ActLaborSkills;
	}

	public struct ActLaborSkill
	{
		/** 習得スキルID */
		public string ActLaborSkillId;
		/** 味力ボーナス */
		public int ActLaborSkillBonus;
	}

	public struct TgtLabor
	{
		/** 家業のID */
		public string TgtLaborId;
		/** 味力ボーナス */
		public int TgtLaborBonus;
		/** 発動家業習得版数 */
		public int TgtLaborSkillNum;
		/** 家業習得スキルリスト */
		public TgtLaborSkill[] TgtLaborSkills;
	}

	public struct TgtLaborSkill
	{
		/** 習得スキルID */
		public string TgtLaborSkillId;
		/** 味力ボーナス */
		public int TgtLaborSkillBonus;
	}

	public struct ActSpecial
	{
		/** スペシャルメニューID */
		public string ActGspId;
		/** スペシャルメニュー */
		public string ActSpName;
		/** スペシャル必殺 */
		public int ActSpecialBonus;
	}
	public struct TgtSpecial
	{
		/** スペシャルメニューID */
		public string TgtGspId;
		/** スペシャルメニュー名 */
		public string TgtSpName;
		/** スペシャル必殺 */
		public int TgtSpecialBonus;
	}

	/// <summary>
	/// After process, Judges always holds exactly JudgeNum entries.
	/// </summary>
	public static int JudgeNum { get; private set; }
	public static Judge[] Judges { get; private set; }

	public static string ActSoupId { get; private set; }			// 攻撃時スープID
	public static string ActNoodleId { get; private set; }			// 攻撃時麺ID
	public static int ActToppingNum { get; private set; }			// 攻撃時トッピング個数
	public static ActTopping[] ActToppings { get; private set; }	// 攻撃時トッピング
	public static int ActBaseUmasa { get; private set; }			// 攻撃時素のウマさ

	public static string TgtSoupId { get; private set; }			// 防御時スープID
	public static string TgtNoodleId { get; private set; }			// 防御時麺ID
	public static int TgtToppingNum { get; private set; }			// 防御時トッピング個数
	public static TgtTopping[] TgtToppings { get; private set; }	// 防御時トッピング
	public static int TgtBaseUmasa { get; private set; }			// 防御時素のウマさ

	public static int ActLaborNum { get; private set; }				// 攻撃時家業習得数
	public static ActLabor[] ActLabors { get; private set; }		// 攻撃時の家業情報

	public static int TgtLaborNum { get; private set; }				// 防御時家業習得数
	public static TgtLabor[] TgtLabors { get; private set; }		// 防御時の家業情報

	public static int ActSpecialSize { get; private set; }			// 攻撃時殺法数
	public static ActSpecial[] ActSpecials { get; private set; }	// 攻撃時殺法

	public static int TgtSpecialSize { get; private set; }			// 防御時殺法数
	public static TgtSpecial[] TgtSpecials { get; private set; }	// 防御時殺法

	public static bool IsWin { get; private set; }

	public static int ActTotalUmasa { get; private set; }			// 混合後攻撃ラーメンのウマさ
	public static int TgtTotalUmasa { get; private set; }			// 混合後防御ラーメンのウマさ


	public static int UserLevel { get; private set; }
	public static long UserExp { get; private set; }		// ユーザ累積経験値
	public static long UserBaseExp { get; private set; }	// ユーザレベルアップしたばかりの場合にユーザの次レベル必要経験値
	public static long UserNextExp { get; private set; }	// ユーザの次レベル必要経験値(0なら現時点でMAXLV)
	public static bool IsUserLvUp { get; private set; }		// ユーザのレベルアップしていたら true
	public static int UserPrevLevel { get; private set; }	// ユーザの元々のレベル

	public static int ShopLevel { get; private set; }
	public static long ShopExp { get; private set; }	// 店評価
	public static long ShopBaseExp { get; private set; }
	public static long ShopNextExp { get; private set; }
	public static bool IsShopLvUp { get; private set; }
	public static int ShopPrevLevel { get; private set; }

	public static int Sales { get; private set; }
	public static long Exp { get; private set; }			// 獲得経験値(総獲得経験値で無い事に注意)
	public static long CurrentGold { get; private set; }	// 現在の所持金

	public static int DeltaRaTama { get; private set; }		// 勝利時ラー球変化
	public static int ActRaTama { get; private set; }		// 攻撃側ラー球変化
	public static int TgtRaTama { get; private set; }		// 防御側ラー球変化
	public static int AddMeritPt { get; private set; }		// 獲得貢献ポイント
	public static int MeritPt { get; private set; }			// 現在の貢献ポイント
	public static int TamashiiPt { get; private set; }		// 現在のたましいポイント

	public static int Stamina { get; private set; }			// 現在のスタミナ値
	public static int MaxStamina { get; private set; }		// 最大のスタミナ値
	public static long NextStaminaAddTime { get; private set; }	// 次スタミナの回復時刻

	/// <summary>
	/// topping_ids goes through CreateMultiValueParams with a comma separator to form the single
	/// topping_ids value; the other arguments are passed as given.
	/// </summary>
	public static APIGvgAttack Exec(IAPIBaseEventHandler iHandler
			, string gvg_ins_id
			, string rid
			, string soup_id
			, string noodle_id
			, string[] topping_ids
		)
	{
		return Create<APIGvgAttack>(iHandler, CreateParams(
					"gvg_ins_id",	gvg_ins_id
					, "rid",		rid
					, "soup_id",	soup_id
					, "noodle_id",	noodle_id
					, "topping_ids", CreateMultiValueParams(topping_ids, ",")
			));
	}

	protected override void process()
	{
		// Judges come first in the reply. A count of zero leaves an empty array, and the next read
		// is then ActSoupId.
		JudgeNum	= GetIntParam();
		Judges		= new Judge[JudgeNum];
		for (int _idx = 0; _idx < JudgeNum; _idx++) {
			Judge item;
			item.JudgeId	= GetStrParam();
			item.JudgeName	= GetStrParam();
			item.ActBonus	= GetIntParam();
			item.TgtBonus	= GetIntParam();
			item.JudgeMessage	= GetStrParam();
			Judges[_idx]	= item;
		}
		ActSoupId	= GetStrParam();
		ActNoodleId	= GetStrParam();
		ActToppingNum	= GetIntParam();
		ActToppings	= new ActTopping[ActToppingNum];
		// Each topping takes two reads, id then position, so an ActToppingNum of 2 consumes four
		// values before ActBaseUmasa.
		for (int _idx = 0; _idx < ActToppingNum; _idx++) {
			ActTopping item;
			item.ActToppingId	= GetStrParam();
			item.ActPos	= GetIntParam();
			ActToppings[_idx]	= item;
		}
		ActBaseUmasa	= GetIntParam();
		TgtSoupId	= GetStrParam();
		TgtNoodleId	= GetStrParam();
		TgtToppingNum	= GetIntParam();
		TgtToppings	= new TgtTopping[TgtToppingNum];
		for (int _idx = 0; _idx < TgtToppingNum; _idx++) {
			TgtTopping item;
			item.TgtToppingId	= GetStrParam();
			item.TgtPos	= GetIntParam();
			TgtToppings[_idx]	= item;
		}
		TgtBaseUmasa	= GetIntParam();

		// Each labor entry reads id, bonus and skill count, then that many id and bonus pairs.
		// With a skill count of 3, one entry consumes 3 + 6 = 9 values.
		ActLaborNum	= GetIntParam();
		ActLabors	= new ActLabor[ActLaborNum];
		for (int _idx = 0; _idx < ActLaborNum; _idx++) {
			ActLabor item;
			item.ActLaborId	= GetStrParam();
			item.ActLaborBonus	= GetIntParam();
			item.ActLaborSkillNum	= GetIntParam();
			// Sized by the count just read, so a negative skill count throws OverflowException
			// here and stops the rest of the decode.
			item.ActLaborSkills	= new ActLaborSkill[item.ActLaborSkillNum];
			for (int __idx = 0; __idx < item.ActLaborSkillNum; __idx++) {
				ActLaborSkill subItem;
				subItem.ActLaborSkillId	= GetStrParam();
				subItem.ActLaborSkillBonus	= GetIntParam();
				item.ActLaborSkills[__idx]	= subItem;
			}
			ActLabors[_idx]	= item;
		}
		// Defense-side labors use the same nested layout as the attack side and begin right after
		// the last attack-side skill pair.
		TgtLaborNum	= GetIntParam();
		TgtLabors	= new TgtLabor[TgtLaborNum];
		for (int _idx = 0; _idx < TgtLaborNum; _idx++) {
			TgtLabor item;
			item.TgtLaborId	= GetStrParam();
			item.TgtLaborBonus	= GetIntParam();
			item.TgtLaborSkillNum	= GetIntParam();
			item.TgtLaborSkills	= new TgtLaborSkill[item.TgtLaborSkillNum];
			for (int __idx = 0; __idx < item.TgtLaborSkillNum; __idx++) {
				TgtLaborSkill subItem;
				subItem.TgtLaborSkillId	= GetStrParam();
				subItem.TgtLaborSkillBonus	= GetIntParam();
				item.TgtLaborSkills[__idx]	= subItem;
			}
			TgtLabors[_idx]	= item;
		}
		// Specials take three reads each, id, name and bonus, with the attack side first and then
		// the defense side.
		ActSpecialSize	= GetIntParam();
		ActSpecials	= new ActSpecial[ActSpecialSize];
		for (int _idx = 0; _idx < ActSpecialSize; _idx++) {
			ActSpecial item;
			item.ActGspId	= GetStrParam();
			item.ActSpName	= GetStrParam();
			item.ActSpecialBonus	= GetIntParam();
			ActSpecials[_idx]	= item;
		}
		TgtSpecialSize	= GetIntParam();
		TgtSpecials	= new TgtSpecial[TgtSpecialSize];
		for (int _idx = 0; _idx < TgtSpecialSize; _idx++) {
			TgtSpecial item;
			item.TgtGspId	= GetStrParam();
			item.TgtSpName	= GetStrParam();
			item.TgtSpecialBonus	= GetIntParam();
			TgtSpecials[_idx]	= item;
		}

		// Scalar results follow the lists. From here each value is a single read, so the order of
		// these assignments is the reply's field order.
		IsWin		= GetBoolParam();
		ActTotalUmasa	= GetIntParam();
		TgtTotalUmasa	= GetIntParam();

		// User progress is six reads: level, cumulative exp, base exp, next exp, level-up flag and
		// previous level. The shop block below repeats the same six-value pattern.
		UserLevel	= GetIntParam();
		UserExp		= GetLongParam();
		UserBaseExp	= GetLongParam();
		UserNextExp	= GetLongParam();
		IsUserLvUp	= GetBoolParam();
		UserPrevLevel	= GetIntParam();

		ShopLevel	= GetIntParam();
		ShopExp		= GetLongParam();
		ShopBaseExp = GetLongParam();
		ShopNextExp = GetLongParam();
		IsShopLvUp	= GetBoolParam();
		ShopPrevLevel	= GetIntParam();

		Sales		= GetIntParam();
		Exp			= GetLongParam();
		CurrentGold = GetLongParam();

		// DeltaRaTama, ActRaTama and TgtRaTama are three separate values from the reply; process
		// derives none of them from another.
		DeltaRaTama		= GetIntParam();
		ActRaTama		= GetIntParam();
		TgtRaTama		= GetIntParam();
		AddMeritPt		= GetIntParam();
		MeritPt			= GetIntParam();
		TamashiiPt		= GetIntParam();

		// Stamina comes last, and NextStaminaAddTime is stored as the long sent, with no
		// conversion here.
		Stamina			= GetIntParam();
		MaxStamina		= GetIntParam();
		NextStaminaAddTime	= GetLongParam();
	}
}
