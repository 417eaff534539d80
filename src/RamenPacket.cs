/*
 * Carries a loosely typed bag of values keyed by string, along with the name and GameObject of
 * whoever sent it. Values go in through the constructor or SetValue and come out through typed
 * getters that fall back to a default when the key is missing or holds null. The Constant region
 * collects the strings used as keys and values with it.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenPacket
{
	#region Constant
	/// <summary>
	/// The _INT and _STR suffixes are only naming; nothing checks the stored type, and the typed
	/// getters cast directly.
	/// </summary>
	public const string KEY_SOUP_SLOT_NO_INT = "soup_slot_no";
	public const string KEY_SOUP_MODE_STR = "soup_mode";
	public const string VALUE_SOUP_CREATE = "soup_create";
	public const string VALUE_SOUP_BUY = "soup_buy";
	public const string VALUE_SOUP_CANCEL = "soup_cancel";

	public const string KEY_RAMEN_NEW = "ramen_new";
	public const string KEY_RAMEN_SLOT_NO = "ramen_slot_no";

	public const string KEY_RAMEN_COMPLETED = "ramen_completed";

	public const string KEY_RACOIN_BOUGHT = "racoin_bought";
	public const string KEY_IS_CHANGE_LABOR = "is_change_labor";
	public const string KEY_IS_CHANGE_SHOP = "is_change_shop";

	public const string KEY_IS_CHANGE_AVATAR = "is_change_avatar";
	public const string KEY_IS_TUTORIAL = "is_tutorial";
	public const string KEY_SYNTH_ID = "synth_id";
	public const string KEY_FRIEND_RID = "friend_rid";
	public const string KEY_FRIEND_MUID = "friend_muid";

	public const string KEY_BOSS_RBID = "boss_rbid";
	public const string KEY_IS_FROM_BOSSLIST = "is_from_bosslist";
	public const string KEY_IS_BOSS_DEFEAT = "is_boss_defeat";
	public const string KEY_DIDBOSSATTACK = "didbossattack";
	public const string KEY_RETURNFROMBOSSWITHERROR = "returnbosswitherror";
	public const string KEY_RETURNFROMBOSSWITHKILL = "returnfrombosswithkill";
	
	public const string KEY_CLOSE_ALL = "close_all";
	public const string KEY_IS_INVITE_CODE = "is_invite_code";
	public const string KEY_FRIEND_APPLICATION = "reload_friends";

	public const string KEY_IS_CLOSED_DETAIL = "is_closed_detail";
	public const string KEY_IS_CLOSED_STAGE = "is_closed_stage";
	public const string KEY_FREE_PRESENT_ERROR = "free_present_error_close";
	
	public const string KEY_SHOPPING_INITIAL_TAB = "shopping_initial_tab";

	public const string KEY_PREFECTURE_ID = "prefecture_id";

	public const string KEY_GACHA_ID_TO_VIEW_CONTENT = "gachaidtoviewcontent";
	public const string KEY_GACHA_ICONURL_TO_VIEW_CONTENT = "gachaiconurltoviewcontent";
	public const string KEY_RAMEN_COMPLETE_CONTNUOUS_MAKE = "ramencompletecontinuousmake";

	public const string KEY_IS_TRAVERSE = "is_traverse";

	public const string KEY_PUSH_SCENE_NAME = "key_push_scene_name";
	public const string KEY_IS_POPALL = "key_is_popall";
	
	public const string KEY_IS_DELIVERY_RESULT = "key_delivery_result";

	// タワー
	public const string KEY_TOWER_MEMBER = "key_tower_member";
	public const string KEY_TOWER_ATK_ENCOUNT = "key_tower_atk_encount";

	#endregion

	#region Fields
	/// <summary>
	/// Backing store for all values; SetValue overwrites, so each key holds at most one value.
	/// </summary>
	private Dictionary<string,object> dict_;
	#endregion

	public RamenPacket(string key = "", object val = null)
	{
		dict_ = new Dictionary<string, object>();
		// The initial pair is stored only when key is non-empty and val is non-null, so new
		// RamenPacket() gives an empty packet.
		if(key != string.Empty && val != null) {
			dict_.Add(key, val);
		}
		this.Sender = string.Empty;
		SenderObject = null;
	}

	#region Properties
	public string Sender{get; set;}

	public GameObject SenderObject{get; set;}
	#endregion


	#region Public methods
	public bool ContainsKey(string key)
	{
		return dict_.ContainsKey(key);
	}

	/// <summary>
	/// Adds the key if new, otherwise replaces its value; a stored null later reads back through
	/// the getters exactly as a missing key would.
	/// </summary>
	public void SetValue(string key, object val)
	{
		if(!ContainsKey(key)) {
			dict_.Add(key, val);
		}
		else {
			dict_[key] = val;
		}
	}

	/// <summary>
	/// Returns null for a missing key, so callers cannot tell an absent key from a stored null.
	/// </summary>
	public object GetValue(string key)
	{
		if(ContainsKey(key)) {
			return dict_[key];
		}
		return null;
	}

	/// <summary>
	/// Any stored object is turned into text by ToString, e.g. a stored int 3 reads back as "3".
	/// </summary>
	public string GetStringValue(string key, string defaultValue = "")
	{
		object val = GetValue(key);
		return val == null ? defaultValue : val.ToString();
	}

	/// <summary>
	/// Unboxing needs the stored object to be exactly an int: a stored 5 returns 5, but a stored
	/// long 5L or string "5" throws InvalidCastException.
	/// </summary>
	public int GetIntValue(string key, int defaultValue = 0)
	{
		object val = GetValue(key);
		return val == null ? defaultValue : (int)val;
	}

	/// <summary>
	/// As with GetIntValue, only a boxed bool unboxes; a stored string "true" throws
	/// InvalidCastException.
	/// </summary>
	public bool GetBoolValue(string key, bool defaultValue = false)
	{
		object val = GetValue(key);
		return val == null ? defaultValue : (bool)val;
	}
	#endregion
	
}
