/*
 * Parses a mission's condition expression (JSON text) into a trigger name, item conditions,
 * counter conditions and a "fox" string, and evaluates them. Check passes only when every item
 * condition matches the supplied item ids and then every counter condition holds. Counter values
 * are looked up by name in three places in turn: the MissionCounter snapshot, a player status
 * property, then the per-mission status kept in MissionStatusList, which is created on demand and
 * saved after each read. MissionCounter holds the action counts copied from the API and exposes
 * them by property name through reflection.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using UnityEngine;

public class MissionCond
{
	private ItemClientMission mission_;
	private Dictionary<string, object> data_; 

	/// <summary>
	/// Missing keys leave trigger_ and fox_ empty and items_ or counter_ null; null means that kind
	/// of condition always passes.
	/// </summary>
	private string trigger_; 
	private List<object> items_;
	private List<object> counter_;
	private string fox_;

	public MissionCond(ItemClientMission mission, string expr = "")
	{
		mission_ = mission;
		if (expr != string.Empty) {
			// Every ';' becomes ',' before parsing, so semicolons in the expression act as JSON
			// separators; text that is not a JSON object leaves data_ null and Possible false.
			data_ = MiniJSON.Json.Deserialize (Regex.Replace (expr, @"(?s);", ",")) as Dictionary<string, object>;
			if (data_ != null) {
				trigger_ = data_.ContainsKey ("trigger") ? data_ ["trigger"] as string : string.Empty;
				items_   = data_.ContainsKey ("items")   ? data_ ["items"]   as List<object> : null;
				counter_ = data_.ContainsKey ("counter") ? data_ ["counter"] as List<object> : null;
				fox_     = data_.ContainsKey ("fox") ? data_ ["fox"] as string : string.Empty;
			}
		} else {
			data_ = null;
		}
	}

	public string Fox {
		get { return (fox_ == null) ? string.Empty : fox_; }
	}

	public string Trigger {
		get { return (trigger_ == null) ? string.Empty : trigger_; }
	}

	/// <summary>
	/// Returns the live value of the index-th counter condition through getCounter with no
	/// increment, or -1 when there is no counter list or the entry has no name.
	/// </summary>
	public long GetCurrentValue(int index)
	{
		if (counter_ == null) {
			return -1;
		}

		Dictionary<string, object> counter = counter_ [index] as Dictionary<string, object>;
		if (!counter.ContainsKey ("name")) {
			return -1;
		}

		return getCounter( counter["name"] as string );
	}

	/// <summary>
	/// Returns the target value of the index-th counter condition, or -1 when there is no counter
	/// list, the entry is not an object or it has no "value"; an index outside the list throws.
	/// </summary>
	public long GetValue(int index)
	{
		if (counter_ == null) {
			return -1;
		}
		
		Dictionary<string, object> counter = counter_ [index] as Dictionary<string, object>;
		if (counter == null) {
			return -1;
		}

		return (!counter.ContainsKey ("value")) ? -1 : long.Parse (counter ["value"].ToString());
	}

	public bool Possible {
		get { return (data_ != null); }
	}

	/// <summary>
	/// Item conditions are tested first; the counter lookup only runs, and may create and save
	/// mission status, when the items already pass.
	/// </summary>
	public bool Check( string[] iItems = null, long inc = 0 )
	{
		return checkItems( iItems ) && checkCounter( inc );
	}

	public bool HasCounter {
		get { return (counter_ != null); }
	}

	private string getCategory(string iItemId)
	{
		return Mission.Instance.GetCategory(iItemId);
	}
	
	private string getSubCategory(string iItemId)
	{
		return Mission.Instance.GetSubCategory(iItemId);
	}
	
	/// <summary>
	/// Only these six operator strings are recognised; any other string makes the comparison false,
	/// so that condition fails.
	/// </summary>
	private bool compare(long leftValue, string comp, long rightValue)
	{
		return (comp == "==" && leftValue == rightValue) ||
				(comp == "!=" && leftValue != rightValue) ||
				(comp == ">=" && leftValue >= rightValue) ||
				(comp == ">"  && leftValue > rightValue) ||
				(comp == "<=" && leftValue <= rightValue) ||
				(comp == "<"  && leftValue < rightValue);
	}

	/// <summary>
	/// Each condition counts the given ids matching its id, category and subcategory filters, where
	/// an empty filter matches anything; e.g. {"category":"X","value":3} with four ids of which
	/// three are in X counts 3, and 3 &gt;= 3 passes.
	/// </summary>
	private bool checkItems( string[] iItems = null )
	{
		if (items_ == null) {
			return true;
		}

		if (iItems == null) {
			return false;
		}

		for (int i = 0, I = items_.Count; i < I; ++i) {
			Dictionary<string, object> condition = items_ [i] as Dictionary<string, object>;
			if (condition != null) {
				string id       = condition.ContainsKey ("id") ? condition ["id"] as string : string.Empty;
				string category = condition.ContainsKey ("category") ? condition ["category"] as string : string.Empty;
				string sub      = condition.ContainsKey ("subcategory") ? condition ["subcategory"] as string : string.Empty;
				// With no "value" or "comp" the defaults 1 and ">=" mean at least one matching
				// item is required.
				long   value    = condition.ContainsKey ("value") ? long.Parse (condition ["value"].ToString()) : 1;
				string comp     = condition.ContainsKey ("comp") ? condition ["comp"] as string : ">=";

				long count = 0;

				for (int n = 0, N = iItems.Length; n < N; ++n) {
					string itemId = iItems[n];
					if (id == string.Empty || id == itemId) {
						if (category == string.Empty || category == getCategory(itemId)) {
							if (sub == string.Empty || sub == getSubCategory(itemId)) {
								++count;
							}
						}
					}
				}
				if (compare(count, comp, value) == false) {
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Returns -1 for an empty name; otherwise the first lookup that is not -1 wins, and only the
	/// mission-status fallback receives inc.
	/// </summary>
	private long getCounter(string name, long inc = 0)
	{
		if (name == string.Empty) {
			return -1;
		}

		// ミッション専用カウンター
		long value = StatusAccessor.Status.MissionCounter.GetCounter (name);
		if (value != -1) {
			return value;
		}

		// ステータス値
		value = StatusAccessor.Status.MyStatus.GetProperty (name);
		if (value != -1) {
			return value;
		}
		
		// 実行中ミッションに保存されているカウンター
		UserItemMissionStatus status = StatusAccessor.Status.MyStatus.MissionStatusList.GetStatus (mission_.MissionId);
		// When the mission has no stored status yet, one is created for its mission id, registered
		// in the list and given this counter name.
		if (status == null) {
			status = new UserItemMissionStatus (mission_.MissionId);
			StatusAccessor.Status.MyStatus.MissionStatusList.Add (status);
			status.AddCounter (name);
		}
		value = status.GetCounter (name, inc);

		// DB更新
		status.SetMissionStatus (null);
		
		return value;
	}
	
	private bool checkCounter( long inc = 0 )
	{
		if (counter_ == null) {
			return true;
		}

		for (int i = 0, I = counter_.Count; i < I; ++i) {
			Dictionary<string, object> cond = counter_ [i] as Dictionary<string, object>;
			if (cond != null) {
				string name = cond.ContainsKey ("name") ? cond ["name"] as string : string.Empty;
				long value = cond.ContainsKey ("value") ? long.Parse( cond ["value"].ToString() ) : 1;
				string comp = cond.ContainsKey ("comp") ? cond ["comp"] as string : ">=";

				long test = getCounter( name, inc );
				// A negative value, such as -1 for an empty name, skips the condition instead of
				// failing it.
				if (test >= 0 && compare (test, comp, value) == false) {
					return false;
				}
			}
		}
		return true;
	}
}

/// <summary>
/// Snapshot of user action counters whose property names serve as counter names in mission
/// conditions.
/// </summary>
public class MissionCounter
{
	public long ShopChangeCount { get; set; }
	public long OmataseCount { get; set; }
	public long HelpCount { get; set; }
	public long EatCount { get; set; }
	public long PostingCount { get; set; }
	public long FriendBattleCount { get; set; }
	public long SellCount { get; set; }
	public long RamenCompleteCount { get; set; }
	public long SoupCompleteCount { get; set; }
	public long StoryBattleCount { get; set; }
	public long PresentCount { get; set; }
	public long PaidGold { get; set; }
	public long TotalEarnings { get; set; }
	public long SoupRecipeCount { get; set; }
	public long NoodleCount { get; set; }
	public long SoupCount { get; set; }

	public long ToppingCount { get; set; }
	public long MeatToppingCount { get; set; }
	public long FishToppingCount { get; set; }
	public long VegetableToppingCount { get; set; }
	public long SpiceToppingCount { get; set; }
	public long SeasoningToppingCount { get; set; }

	public long InvitedCount { get; set; }
	public long InvitedSuccessCount { get; set; }

	/// <summary>
	/// Must run before lookups for them to reflect the API data; until then every counter is 0.
	/// </summary>
	public void SetUp()
	{
		ShopChangeCount = APIMissionGetUserActionCounter.ShopChangeCount;
		OmataseCount    = APIMissionGetUserActionCounter.OmataseCount;
		HelpCount       = APIMissionGetUserActionCounter.HelpCount;
		EatCount        = APIMissionGetUserActionCounter.EatCount;
		PostingCount    = APIMissionGetUserActionCounter.PostingCount;
		FriendBattleCount = APIMissionGetUserActionCounter.FriendBattleCount;
		SellCount       = APIMissionGetUserActionCounter.SellCount;
		RamenCompleteCount = APIMissionGetUserActionCounter.RamenCompleteCount;
		SoupCompleteCount = APIMissionGetUserActionCounter.SoupCompleteCount;
		StoryBattleCount = APIMissionGetUserActionCounter.StoryBattleCount;
		PresentCount    = APIMissionGetUserActionCounter.PresentCount;
		PaidGold        = APIMissionGetUserActionCounter.PaidGold;
		TotalEarnings    = APIMissionGetUserActionCounter.TotalEarnings;
		SoupRecipeCount = APIMissionGetUserActionCounter.SoupRecipeCount;
		NoodleCount     = APIMissionGetUserActionCounter.NoodleCount;
		SoupCount       = APIMissionGetUserActionCounter.SoupCount;

		ToppingCount				= APIMissionGetUserActionCounter.ToppingCount;
		MeatToppingCount			= APIMissionGetUserActionCounter.MeatToppingCount;
		FishToppingCount			= APIMissionGetUserActionCounter.FishToppingCount;
		VegetableToppingCount		= APIMissionGetUserActionCounter.VegetableToppingCount;
		SpiceToppingCount			= APIMissionGetUserActionCounter.SpiceToppingCount;
		SeasoningToppingCount		= APIMissionGetUserActionCounter.SeasoningToppingCount;

		InvitedCount             =APIMissionGetUserActionCounter.InvitedCount;
		InvitedSuccessCount      = APIMissionGetUserActionCounter.InvitedSuccessCount;
	}

	public bool HasCounter (string property)
	{
		return (GetType ().GetProperty (property) != null);
	}

	/// <summary>
	/// Property names match case-sensitively; an unknown name gives -1, which getCounter treats as
	/// not found and moves to the next source.
	/// </summary>
	public long GetCounter (string property)
	{
		System.Reflection.PropertyInfo info = GetType ().GetProperty (property);
		if (info != null) {
			return (long)info.GetValue (this, null);
		}
		return -1;
	}

	public void SetCounter (string property, long value)
	{
		System.Reflection.PropertyInfo info = GetType ().GetProperty (property);
		if (info != null) {
			info.SetValue (this, value, null);
		}
	}
}
