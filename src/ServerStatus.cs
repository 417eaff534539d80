/*
 * Keeps name/value settings in one static dictionary and returns them as strings, ints, longs,
 * floats or bools, with a default chosen by the caller. The Instance getter builds a single object
 * on first use, and its constructor installs an empty dictionary. SetUpStatus then copies each
 * flag from APIOperationGetSettings.Flags into that dictionary, so it has to run after those flags
 * have arrived and before any caller expects real values. ClearStatus swaps in a new empty
 * dictionary, and from then on every getter returns its default until SetUpStatus runs again. The
 * string constants name keys that callers can pass to the getters.
 */
using System.Collections.Generic;
using System.Globalization;

public class ServerStatus
{
	/// <summary>
	/// Each constant is only a key name. If the settings never included that key, every getter
	/// returns its default rather than failing, because lookups go through GetString's ContainsKey
	/// check.
	/// </summary>
	public const string PARAM_FULL_GUT_COST        = "full_gut_cost";			// 満腹度満タン時の時間
	public const string PARAM_CMP_SOUP_COST        = "cmp_soup_cost";
	public const string PARAM_INC_GUT_INTERVAL     = "inc_gut_interval";		// 満腹度増加間隔
	public const string PARAM_POLLING_INTERVAL     = "polling_interval";		// ポーリング間隔
	public const string PARAM_PRESENT_UNIT         = "present_unit";			// 持ち帰りのあれこれ
	public const string PARAM_ADD_EXP_DIV          = "addexp_div";				// 経験値除算計算式
	public const string PARAM_ADD_EXP_INI          = "addexp_ini";				// 経験値計算用初期値
	public const string PARAM_ADD_EXP_MUL          = "addexp_mul";				// 経験値乗算計算式
	public const string PARAM_SALES_PACE_IN_LOGOUT = "sales_pace_in_logout";
	public const string PARAM_POINT_INI            = "point_ini";				// 食ったらもらえるポイント初期値
	public const string PARAM_POINT_DIV            = "point_div";				// 食ったらもらえるポイント除算計算式
	public const string PARAM_POINT_MUL            = "point_mul";				// 食ったらもらえるポイント乗算計算式
	public const string PARAM_NPC_EAT_TIME         = "npc_eat_time";
	public const string PARAM_NPC_GET_ANGRY_TIME   = "npc_get_angry_time";
	public const string PARAM_OMATASE_MIN_INTERVAL = "omatase_min_interval";
	public const string PARAM_OMATASE_MAX_INTERVAL = "omatase_max_interval";
	public const string PARAM_EXT_LOGIN_BONUS      = "ext_login_bonus";		// プレゼント渡しロジック201109
	public const string PARAM_FS_PAYMENT1          = "fs_payment1";
	public const string PARAM_FS_PAYMENT2          = "fs_payment2";
	public const string PARAM_FS_PAYMENT3          = "fs_payment3";
	public const string PARAM_FS_GACHA             = "fs_gacha";
	public const string PARAM_GACHA_INFO           = "gacha_info";
	public const string PARAM_GACHA_SWITCHING_INTERVAL = "gacha_switching_interval";
	public const string PARAM_FS_SHOP_NEW_TAB      = "fs_shop_new_tab";
	public const string PARAM_CMP_SOUP_NAME        = "cmp_soup_name";
	public const string PARAM_FS_RAMEN_MGR2        = "fs_ramen_mgr2";
	public const string PARAM_FS_BATTLE            = "fs_battle";
	public const string PARAM_BATTLE_MIN_RAMEN_NUM = "battle_min_ramen_num";
	public const string PARAM_BATTLE_KING_THRESHOLD= "battle_king_threshold";
	public const string PARAM_FS_DEBUG_TRACE       = "fs_debug_trace";
	public const string PARAM_FS_FRIEND2           = "fs_friend2";
	public const string PARAM_FS_ALL_RANKING       = "fs_all_ranking";
	public const string PARAM_MAX_ITEM_NUM         = "max_item_num";
	public const string PARAM_MAX_ITEM_SHOP_NUM    = "max_item_shop_num";
	public const string PARAM_RED_ITEM_NUM         = "red_item_num";
	public const string PARAM_MAX_FRIENDS_DIV      = "max_friends_div";
	public const string PARAM_MAX_FRIENDS_MUL      = "max_friends_mul";
	public const string PARAM_MAX_FRIENDS_INI      = "max_friends_ini";
	public const string PARAM_BATTLE_WIN_GACHA     = "battle_win_gacha";
	public const string PARAM_BATTLE_LOSE_GACHA    = "battle_lose_gacha";
	public const string PARAM_BATTLE_MIN_LEVEL     = "battle_min_level";
	public const string PARAM_SYUGYO_MIN_LEVEL     = "syugyo_min_level";
	public const string PARAM_DBG_EVERY_GACHA_RANDOM= "dbg_every_gacha_random";
	public const string PARAM_SYNTH_GOLD           = "synth_gold";
	public const string PARAM_SYNTH_NUM            = "synth_num";
	public const string PARAM_FS_SYNTH             = "fs_synth";
	public const string PARAM_USER_SOUP_RECIPE_INFO= "user_soup_recipe_info";
	public const string PARAM_RAMEN_SLOT_UNLOCK_NAME   = "ramen_slot_unlock_name";
	public const string PARAM_SOUP_SLOT_UNLOCK_NAME    = "soup_slot_unlock_name";
	public const string PARAM_FS_SYUGYO            = "fs_syugyo";
	public const string PARAM_FS_NGWORD            = "fs_ngword";
	public const string PARAM_FS_DEBUG_SP          = "fs_debug_sp";
	public const string PARAM_FS_TIMEATTACK        = "fs_timeattack";
	public const string PARAM_BOTTLE_SEND_MAX      = "bottle_send_max";
	public const string PARAM_BOTTLE_RECV_MAX      = "bottle_recv_max";
	public const string PARAM_BOTTLE_POINT         = "bottle_point";
	public const string PARAM_BOTTLE_GACHA_PRICE   = "bottle_gacha_price";
	public const string PARAM_FS_BOTTLE            = "fs_bottle";
	public const string PARAM_6REN_MIN             = "6ren_min";
	public const string PARAM_6REN_MAX             = "6ren_max";
	public const string PARAM_LVUP_GACHA_ID        = "lvup_gacha_id";
	public const string PARAM_LVUP_GACHA_PRICE     = "lvup_gacha_price";
	public const string PARAM_FRIEND_PRESENT_LIMIT = "friend_present_limit";
	public const string PARAM_FS_RAMEN_VOTE_201208 = "fs_ramen_vote_201208";
	public const string PARAM_FS_BOSS              = "fs_boss";
	public const string PARAM_STAMINA_INT          = "rb_stamina_int";		// パーティの時間
	public const string PARAM_RB_STAMINA_ITEM_ID   = "rb_stamina_item_id";
	public const string PARAM_RB_STAMINA_ITEM_NUM  = "rb_stamina_item_num";
	public const string PARAM_RB_ATTACK_MAX_NUM    = "rb_attack_max_num";	// 討伐モード一日の最大挑戦回数
	public const string PARAM_FS_NO_LVUP_GACHA     = "fs_no_lvup_gacha";
	public const string PARAM_FS_NO_REGACHA_BTN    = "fs_no_regacha_btn";
	public const string PARAM_FS_PRESENT_BOX       = "fs_present_box";
	public const string PARAM_FS_GVG               = "fs_gvg";				// GvGチュートリアル
	public const string PARAM_FS_GVG_CHAT          = "fs_gvg_chat";
	public const string PARAM_FS_GVG_SPECIAL       = "fs_gvg_special";
	public const string PARAM_FS_GVG_SHOP          = "fs_gvg_shop";
	public const string PARAM_FS_PBOX_EXFORCE      = "fs_pbox_exforce";
	public const string PARAM_FS_GVG_1STATK        = "fs_gvg_1statk";		// GvG一刃目計算
	public const string PARAM_FS_GVG_NOBTL_NOPT    = "fs_gvg_nobtl_nopt";	// GvGバトルしていないとユーザーがGvGに表示されない
	public const string PARAM_FS_INVITE_CODE       = "fs_invite_code";		// INVITE CODE 入力可否
	public const string PARAM_FS_LOBI_MAIN         = "fs_lobi_main";		// ロビイ猫の出現有無
	public const string PARAM_FS_LOBI_FRIEND       = "fs_lobi_friend";		// ロビイフレンドの出現有無
	public const string PARAM_FS_NOAH_SHOP         = "fs_noah_shop";		// ノアショップの表示可否
	public const string PARAM_RB_ENA_FIRST_ATTACK_ZERO = "rb_ena_first_attack_zero";		// 1回目トライアルが0コインのアイテムを切り替えるフラグ
	public const string RECOMMEND_MISSION_COUNT    = "recommend_mission_count";
	public const string PARAM_INVITE_CODE_TEXT     = "invite_code_text";	// INVITE CODE特別版アドレス
	public const string PARAM_RACOIN_LIMIT         = "racoin_limit";		// 所持コインの上限
	public const string PARAM_LEADERBOARD_IDS	   = "gpg_leader_board_ids";// リーダーボードID
	public const string PARAM_FS_GPG_RANKING_BUTTON= "fs_gpg_ranking_button";
	public const string PARAM_FS_GPG_SIGNIN_BUTTON = "fs_gpg_signin_button";
	public const string PARAM_FS_SAME_LABOR        = "same_labor";			// 労働力合成成功
	public const string PARAM_FS_SAME_ATTRIBUTE    = "same_attribute";		// 属性合成成功
	public const string PARAM_FS_MAX_MATERIAL_NUM  = "max_material_num";	// 労働力合成素材の最大数
	public const string PARAM_FS_LEAST_OF_HIGH_GRADE = "least_of_high_grade";	// 高位能力の属性数
	public const string PARAM_FS_TRAINING_COST     = "training_cost";		// 鍛練に必要なお金
	public const string PARAM_FS_MAX_LABOR_NUM     = "max_labor_num";		// 鍛練制限
	public const string PARAM_RB_PLAYABLE_LEVEL    = "rb_playable_level";	// トライアルができるレベル
	public const string PARAM_FS_LABOR_SYNTH       = "fs_labor_synth";
	public const string PARAM_LOGIN_BONUS_POPUP    = "login_bonus_popup";	// ログインボーナスポップアップ
	public const string PARAM_FS_CAMPAIGN_CODE     = "fs_campaign_code";	// キャンペーンコード入力表示可否
	public const string PARAM_FS_CARW_SHOP         = "fs_carw_shop";		// CARW
	public const string PARAM_FS_TAPJOY_SHOP       = "fs_tapjoy_shop";		// Tapjoy
	public const string PARAM_PUSH_NOTIFICATION_SETTINGS = "push_notification_settings";
	public const string PARAM_WARNING_AT_SELLING   = "warning_at_selling";	//売却時にレアリティの高いアイテムについてアラートを表示する
	public const string PARAM_TAPJOY_PLACEMENT     = "tapjoy_placement";
	public const string PARAM_DELIVERY_WARP_TIME_UNIT      =   "delivery_warp_time_unit";
	public const string PARAM_DELIVERY_WARP_COST_UNIT      =   "delivery_warp_cost_unit";
	public const string PARMA_DELIVERY_TUTORIAL_PAGE_COUNT =   "delivery_tutorial_pages";
	public const string PARAM_AUTO_LOGOUT_TIME     = "auto_logout_time";	// 自動ログアウト
	public const string PARAM_GACHA_NEW_TTL        = "gacha_new_ttl";		// ガチャラインナップの新着マークが消える時間
	public const string PARAM_DELIVERY_PLAYABLE_LEVEL      = "delivery_playable_level";

	public const string TOWER_ATTACK_MAX_NUM      = "tower_attack_max_num";	// 五重塔が一日に挑戦できる最大の回数
	public const string PARAM_TRAINING_UNLOCK_NUM = "training_unlock_num";	// 修行解放に必要なクリア階層
	public const string PARAM_TOWER_EFFECT_RATIO       = "tower_effect_ratio";	//五重塔の効果比率
	public const string PARAM_TOWER_WORKING_PT_RATIO   = "tower_working_pt_ratio";	//五重塔のパーティー参加確率に加算するパーセント
	public const string PARAM_TOWER_FLOOR_REWARD_MESSAGE       = "tower_floor_reward_message";	//五重塔の各階層の賞金
	public const string PARAM_TOWER_EXP_RATIO         = "tower_exp_ratio";	//五重塔の経験値係数
	public const string PARAM_TOWER_GOLD_RATIO         = "tower_gold_ratio";	//五重塔金額係数
	public const string PARAM_TOWER_MAX_RAMEN_NUM      = "tower_max_ramen_num";	//五重塔挑戦時に使えるラーメンの最大数
	public const string PARAM_TOWER_MATCHING_MODE      = "tower_matching_mode";	//RPCの問い合わせ場所
	public const string PARAM_TOWER_WORKING_PT_DESC    = "tower_working_pt_desc";	//修行中は参加率がアップ
	public const string PARAM_TOWER_NYATAMA_MESSAGE    = "tower_nyatama_message";	//ニャタマのメッセージ
	public const string PARAM_TOWER_CMP_CLEAR_RAMEN_BONUS_RATIO	= "tower_cmp_clear_ramen_bonus_ratio";	//神ラーメンボーナス

	/// <summary>
	/// Created on the first read of Instance and never reset in this class. ClearStatus replaces
	/// the data but keeps this object.
	/// </summary>
	static ServerStatus instance_;
	/// <summary>
	/// Static, so the static ClearStatus can replace it without an instance. The constructor and
	/// ClearStatus each assign a new empty dictionary instead of clearing the old one.
	/// </summary>
	static Dictionary<string, string> _dict;

	/// <summary>
	/// Private, so objects come only from the Instance getter. Because it reassigns the static
	/// _dict, building it drops whatever ClearStatus had put there before the first Instance
	/// access.
	/// </summary>
	ServerStatus()
	{
		_dict = new Dictionary<string, string>();
	}

	/// <summary>
	/// Needed before calling SetUpStatus a second time. Reloading into the old dictionary would
	/// make Dictionary.Add throw on the first name that is already present.
	/// </summary>
	public static void ClearStatus()
	{
		_dict = new Dictionary<string, string>();
	}

	/// <summary>
	/// Lazy single instance: the first access creates the object, and through the constructor it
	/// also creates a fresh empty dictionary. Later accesses return that same object.
	/// </summary>
	public static ServerStatus Instance
	{
		get
		{
			if (instance_ == null)
			{
				instance_ = new ServerStatus();
			}
			return instance_;
		}
	}

	public void SetUpStatus()
	{
		// Dictionary.Add throws ArgumentException for a name already present, whether the name
		// appears twice in Flags or was left over from an earlier load. When one name repeats, the
		// flags before it stay loaded and the rest are skipped by the exception.
		foreach (APIOperationGetSettings.Flag flag in APIOperationGetSettings.Flags)
		{
			_dict.Add(flag.Name, flag.Value);
		}
	}

	/// <summary>
	/// Tells a key stored with an empty value apart from a missing key. The typed getters below
	/// cannot do this, since both cases give their default.
	/// </summary>
	public bool HasKey(string key)
	{
		return _dict.ContainsKey(key);
	}

	/// <summary>
	/// A missing key returns defaultValue. A key that is present but holds an empty string returns
	/// that empty string, not the default.
	/// </summary>
	public string GetString(string key, string defaultValue = "")
	{
		if (_dict.ContainsKey(key))
		{
			return _dict[key];
		}

		return defaultValue;
	}

	public int GetInt(string key, int defaultValue = 0)
	{
		// Asks GetString for string.Empty as the fallback, so a missing key and an empty stored
		// value both lead to defaultValue. Example: GetInt("x", 5) with no "x" stored returns 5.
		string value = GetString(key, string.Empty);

		// int.Parse reads the text with the current culture. It throws FormatException for text
		// such as "abc" or "1.5", and OverflowException for values beyond the int range. For
		// example, "42" gives 42.
		if (value != string.Empty)
			return int.Parse(value);

		return defaultValue;
	}

	public long GetLong(string key, long defaultValue = 0L)
	{
		string value = GetString(key, string.Empty);

		// Same flow as GetInt, but the range is wider. For example, "3000000000" parses here,
		// while GetInt would throw OverflowException on it.
		if (value != string.Empty)
			return long.Parse(value);

		return defaultValue;
	}

	public float GetFloat(string key, float defaultValue = 0f)
	{
		string value = GetString(key, string.Empty);

		// float.Parse uses the invariant culture, so text like "1.5" reads the same on every
		// device whatever its decimal separator.
		if (value != string.Empty)
			return float.Parse(value, CultureInfo.InvariantCulture);

		return defaultValue;
	}

	public bool GetBool(string key, bool defaultValue = false)
	{
		string value = GetString(key, string.Empty);

		// The comparison is exact and case-sensitive, so only "true" gives true. Any other
		// non-empty text gives false rather than the default. Example: GetBool("k", true) with
		// "True" or "1" stored returns false.
		if (value != string.Empty)
			return value == "true" ? true : false;

		return defaultValue;
	}
}
