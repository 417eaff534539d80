/*
 * Fetches the server's game settings as named string values and keeps them for lookup by name.
 * Exec gives Create an empty parameter list. When the response is processed, a count is read
 * first, then that many key:value entries, each split on ":" into a Flag and stored in the static
 * Flags array. GetSetting scans Flags for the first entry whose Name equals the given key, so
 * process must run before any lookup. The string constants hold key strings to pass to GetSetting.
 * Because Count and Flags are static, each processed response replaces the previous settings for
 * every instance.
 */
using System;
using UnityEngine;

// =============================================
// OperationGetSettings
// =============================================
public class APIOperationGetSettings : APIBase
{
	// =============================================

	
	public const string PARAM_FULL_GUT_COST = "full_gut_cost";
	/// <summary>
	/// GetSetting compares with C# string equality, which is ordinal and case-sensitive, so a
	/// constant's value must match the Name text in the response exactly, with no trimming.
	/// </summary>
	public const string PARAM_CMP_SOUP_COST = "cmp_soup_cost";
	public const string PARAM_INC_GUT_INTERVAL = "inc_gut_interval";
	public const string PARAM_POLLING_INTERVAL = "polling_interval";
	public const string PARAM_PRESENT_UNIT = "present_unit";
	public const string PARAM_ADD_EXP_DIV = "addexp_div";
	public const string PARAM_ADD_EXP_INI = "addexp_ini";
	public const string PARAM_ADD_EXP_MUL = "addexp_mul";
	public const string PARAM_SALES_PACE_IN_LOGOUT = "sales_pace_in_logout";
	public const string PARAM_POINT_INI = "point_ini";
	public const string PARAM_POINT_DIV = "point_div";
	public const string PARAM_POINT_MUL = "point_mul";
	public const string PARAM_NPC_EAT_TIME = "npc_eat_time";
	public const string PARAM_NPC_GET_ANGRY_TIME = "npc_get_angry_time";
	public const string PARAM_OMATASE_MIN_INTERVAL = "omatase_min_interval";
	public const string PARAM_OMATASE_MAX_INTERVAL = "omatase_max_interval";
	public const string PARAM_EXT_LOGIN_BONUS = "ext_login_bonus";
	public const string PARAM_FS_PAYMENT1 = "fs_payment1";
	public const string PARAM_FS_PAYMENT2 = "fs_payment2";
	public const string PARAM_FS_PAYMENT3 = "fs_payment3";
	public const string PARAM_FS_GACHA = "fs_gacha";
	public const string PARAM_GACHA_INFO = "gacha_info";
	public const string PARAM_GACHA_SWITCHING_INTERVAL = "gacha_switching_interval";
	public const string PARAM_FS_SHOP_NEW_TAB = "fs_shop_new_tab";
	public const string PARAM_CMP_SOUP_NAME = "cmp_soup_name";
	public const string PARAM_FS_RAMEN_MGR2 = "fs_ramen_mgr2";
	public const string PARAM_FS_BATTLE = "fs_battle";
	public const string PARAM_BATTLE_MIN_RAMEN_NUM = "battle_min_ramen_num";
	public const string PARAM_BATTLE_KING_THRESHOLD = "battle_king_threshold";
	public const string PARAM_FS_DEBUG_TRACE = "fs_debug_trace";
	public const string PARAM_FS_FRIEND2 = "fs_friend2";
	public const string PARAM_FS_ALL_RANKING = "fs_all_ranking";
	public const string PARAM_MAX_ITEM_NUM = "max_item_num";
	public const string PARAM_MAX_ITEM_SHOP_NUM = "max_item_shop_num";
	public const string PARAM_RED_ITEM_NUM = "red_item_num";
	public const string PARAM_MAX_FRIENDS_DIV = "max_friends_div";
	public const string PARAM_MAX_FRIENDS_MUL = "max_friends_mul";
	public const string PARAM_MAX_FRIENDS_INI = "max_friends_ini";
	public const string PARAM_BATTLE_WIN_GACHA = "battle_win_gacha";
	public const string PARAM_BATTLE_LOSE_GACHA = "battle_lose_gacha";
	public const string PARAM_BATTLE_MIN_LEVEL = "battle_min_level";
	public const string PARAM_SYUGYO_MIN_LEVEL = "syugyo_min_level";
	public const string PARAM_DBG_EVERY_GACHA_RANDOM = "dbg_every_gacha_random";
	public const string PARAM_SYNTH_GOLD = "synth_gold";
	public const string PARAM_SYNTH_NUM = "synth_num";
	public const string PARAM_FS_SYNTH = "fs_synth";
	public const string PARAM_USER_SOUP_RECIPE_INFO = "user_soup_recipe_info";
	public const string PARAM_RAMEN_SLOT_UNLOCK_NAME = "ramen_slot_unlock_name";
	public const string PARAM_SOUP_SLOT_UNLOCK_NAME = "soup_slot_unlock_name";
	public const string PARAM_FS_SYUGYO = "fs_syugyo";
	public const string PARAM_FS_NGWORD = "fs_ngword";
	public const string PARAM_FS_DEBUG_SP = "fs_debug_sp";
	public const string PARAM_FS_TIMEATTACK = "fs_timeattack";
	public const string PARAM_BOTTLE_SEND_MAX = "bottle_send_max";
	public const string PARAM_BOTTLE_RECV_MAX = "bottle_recv_max";
	public const string PARAM_BOTTLE_POINT = "bottle_point";
	public const string PARAM_BOTTLE_GACHA_PRICE = "bottle_gacha_price";
	public const string PARAM_FS_BOTTLE = "fs_bottle";
	public const string PARAM_6REN_MIN = "6ren_min";
	public const string PARAM_6REN_MAX = "6ren_max";
	public const string PARAM_LVUP_GACHA_ID = "lvup_gacha_id";
	public const string PARAM_LVUP_GACHA_PRICE = "lvup_gacha_price";
	public const string PARAM_FRIEND_PRESENT_LIMIT = "friend_present_limit";
	public const string PARAM_FS_RAMEN_VOTE_201208 = "fs_ramen_vote_201208";
	public const string PARAM_FS_BOSS = "fs_boss";
	/// <summary>
	/// What is compared is the value, not the constant's name: this one holds "rb_stamina_int", and
	/// PARAM_FS_SAME_LABOR below holds "same_labor" without an "fs_" prefix.
	/// </summary>
	public const string PARAM_STAMINA_INT = "rb_stamina_int";
	public const string PARAM_RB_STAMINA_ITEM_ID = "rb_stamina_item_id";
	public const string PARAM_RB_STAMINA_ITEM_NUM = "rb_stamina_item_num";
	public const string PARAM_RB_ATTACK_MAX_NUM = "rb_attack_max_num";
	public const string PARAM_FS_NO_LVUP_GACHA = "fs_no_lvup_gacha";
	public const string PARAM_FS_NO_REGACHA_BTN = "fs_no_regacha_btn";
	public const string PARAM_FS_PRESENT_BOX = "fs_present_box";
	public const string PARAM_FS_GVG = "fs_gvg";
	public const string PARAM_FS_GVG_CHAT = "fs_gvg_chat";
	public const string PARAM_FS_GVG_SPECIAL = "fs_gvg_special";
	public const string PARAM_FS_GVG_SHOP = "fs_gvg_shop";
	public const string PARAM_FS_PBOX_EXFORCE = "fs_pbox_exforce";
	public const string PARAM_FS_GVG_1STATK = "fs_gvg_1statk";
	public const string PARAM_FS_GVG_NOBTL_NOPT = "fs_gvg_nobtl_nopt";
	public const string PARAM_FS_INVITE_CODE = "fs_invite_code";
	public const string PARAM_FS_LOBI_MAIN = "fs_lobi_main";
	public const string PARAM_FS_LOBI_FRIEND = "fs_lobi_friend";
	public const string PARAM_FS_NOAH_SHOP = "fs_noah_shop"; 

	/// <summary>
	/// Unlike its neighbours, this constant's name has no PARAM_ prefix, as TOWER_ATTACK_MAX_NUM
	/// below also lacks one; its value is still a plain key string.
	/// </summary>
	public const string 	RECOMMEND_MISSION_COUNT = "recommend_mission_count";
	public const string PARAM_RB_ENA_FIRST_ATTACK_ZERO = "rb_ena_first_attack_zero";
	public const string PARAM_INVITE_CODE_TEXT = "invite_code_text";
	public const string PARAM_RACOIN_LIMIT = "racoin_limit";
	public const string PARAM_LEADER_BOARD_IDS = "gpg_leader_board_ids";
	public const string PARAM_FS_GPG_RANKING_BUTTON = "fs_gpg_ranking_button";
	public const string PARAM_FS_GPG_SIGNIN_BUTTON = "fs_gpg_signin_button";
	
	//スタッフ系プラグラム
	public const string PARAM_FS_SAME_LABOR = "same_labor";
	//同系列のスタッフ素材を利用可能か
	public const string PARAM_FS_SAME_ATTRIBUTE = "same_attribute";
	//属性が一致するスタッフ素材を利用可能か
	public const string PARAM_FS_MAX_MATERIAL_NUM = "max_material_num";
	//材料に使えるスタッフの数
	public const string PARAM_FS_LEAST_OF_HIGH_GRADE = "least_of_high_grade";
	//素材に使える上位ランクのスタッフ数
	public const string PARAM_FS_TRAINING_COST = "training_cost";
	//修行の料金
	public const string PARAM_FS_MAX_LABOR_NUM = "max_labor_num";
	//スタッフの最大数
	public const string PARAM_RB_PLAYABLE_LEVEL = "rb_playable_level";
	//ミッションを開始できるユーザーレベル
	
	public const string PARAM_FS_LABOR_SYNTH = "fs_labor_synth";
	
	public const string PARAM_LOGIN_BONUS_POPUP = "login_bonus_popup";
	
	public const string PARAM_FS_CAMPAIGN_CODE = "fs_campaign_code";
	
	public const string PARAM_FS_CARW_SHOP = "fs_carw_shop";
	
	public const string PARAM_PUSH_NOTIFICATION_SETTINGS = "push_notification_settings";
	
	public const string PARAM_FS_TAPJOY_SHOP = "fs_tapjoy_shop";
	
	public const string PARAM_WARNING_AT_SELLING = "warning_at_selling";
	
	public const string PARAM_TAPJOY_PLACEMENT = "tapjoy_placement";
	
	//デリバリー系
	public const string PARAM_DELIVERY_WARP_TIME_UNIT = "delivery_warp_time_unit";
	//ワープできる秒数の単位
	public const string PARAM_DELIVERY_WARP_COST_UNIT = "delivery_warp_cost_unit";
	//ワープの単位料金
	public const string PARAM_DELIVERY_TUTORIAL_PAGE_COUNT = "delivery_tutorial_pages";
	//デリバリーのチュートリアルのページ数
	
	/* 自動ログアウトの時間 */
	public const string PARAM_AUTO_LOGOUT_TIME = "auto_logout_time";
	
	public const string PARAM_GACHA_NEW_TTL = "gacha_new_ttl";
	
	public const string PARAM_DELIVERY_PLAYABLE_LEVEL = "delivery_playable_level";
	
	//塔系
	
	public const string TOWER_ATTACK_MAX_NUM = "tower_attack_max_num";
	//１日に攻略可能な塔ミッションの最大数
	
	public const string PARAM_TRAINING_UNLOCK_NUM = "training_unlock_num";
	//修行によるスタッフ成長増分
  	public const string PARAM_TOWER_EFFECT_RATIO = "tower_effect_ratio";
	//塔の強敵が場に出るための条件となる識別custom-effectの比率
	
	public const string PARAM_TOWER_WORKING_PT_RATIO = "tower_working_pt_ratio";
	//塔のステージ毎にパラメータを上昇させるために必要な識別customeffectの比率
	
	public const string PARAM_TOWER_FLOOR_REWARD_MESSAGE = "tower_floor_reward_message";
	//フロアクリア時のお手伝いのセリフ
	public const string PARAM_TOWER_EXP_RATIO = "tower_exp_ratio";
	//塔の経験値の増減比率（%）
	public const string PARAM_TOWER_GOLD_RATIO = "tower_gold_ratio";
	//塔の出るゴールドの増減比率（%）
	public const string PARAM_TOWER_MAX_RAMEN_NUM = "tower_max_ramen_num";
	//塔で生存できるラーメンの最大数
	public const string PARAM_TOWER_MATCHING_MODE = "tower_matching_mode";
	//フロアマッチング時の成功率計算に使うカラム(nyatama_cmp_time / ramen_master_id / labor_master_id)
	
	public const string PARAM_TOWER_WORKING_PT_DESC = "tower_working_pt_desc";
	public const string PARAM_TOWER_NYATAMA_MESSAGE = "tower_nyatama_message";
	//襲ってくるタワー側ラーメン屋が吐くセリフ
	public const string PARAM_TOWER_CMP_CLEAR_RAMEN_BONUS_RATIO = "tower_cmp_clear_ramen_bonus_ratio";
	
	public APIOperationGetSettings()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APIOperationGetSettings Exec(IAPIBaseEventHandler iHandler)
	{
		// The request carries no arguments. The returned object is only the handle for this call,
		// and the results are read afterwards from the static Count and Flags.
		return Create<APIOperationGetSettings>(iHandler, CreateParams(new string[0]));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_settings.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		// Returns false, while MultiOmataseAndSell and SetShopName return true and the two payment
		// classes don't override this method.
		return false;
	}

	/* 読み出し専用フィールド */
	public static int 	Count { get; private set; }
	/// <summary>
	/// Flags.Length always equals Count. Entries that couldn't be split stay default, with Name and
	/// Value both null, and keep their index.
	/// </summary>
	public static Flag[]Flags { get; private set; }
	
	protected override void process()
	{
		// Count is read before any entry because it sizes Flags and bounds the loop. Zero gives an
		// empty array, and a negative value makes the array allocation throw OverflowException.
		Count = GetIntParam();
		Flags = new Flag[Count];
		
		for( int l_i=0; l_i<Count; l_i++ )
		{
			Flag l_flag = new Flag();
			
			/* ":"区切りでkey:valueが来ている */
			string[] l_keyvalue = GetArrayParam(":");
			// A malformed entry is skipped with continue, so its slot keeps a default Flag. Its
			// text has already been read, so the next iteration still takes the next entry.
			if(l_keyvalue.Length < 2)
			{
				/* めったにないとおもうけどない例外 */
				continue;	
			}
			// Only the first two elements are used. For an entry "fs_gvg:1", Name becomes "fs_gvg"
			// and Value becomes "1".
			l_flag.Name = l_keyvalue[0];
			l_flag.Value = l_keyvalue[1];
			// Flag is a struct, so the filled copy has to be stored back here; changing l_flag
			// after this line would not affect Flags.
			Flags[l_i] = l_flag;
		}
	}
	
	/// <summary>
	/// This instance method reads the static Flags, so any instance sees the last processed
	/// response. Flags is null until process has run, and the foreach then throws
	/// NullReferenceException.
	/// </summary>
	public string GetSetting(string iName)
	{
		string l_retval = string.Empty;
		
		foreach (Flag iFlag in Flags)
		{
			// The first match wins, so with duplicate names the later entries are never returned.
			// A null iName would match a skipped entry and return its null Value.
			if (iFlag.Name == iName)
			{
				l_retval = iFlag.Value;
				break;	
			}
		}
		
		// A missing key returns string.Empty, which callers can't tell apart from a key whose
		// value is empty.
		return l_retval;
	}

	// Inner  *********************************************

	public struct Flag
	{
		/// <summary>
		/// Value is returned as raw text, so a numeric setting has to be parsed by whoever reads
		/// it.
		/// </summary>
		public string Name;
		public string Value;
	}
}
