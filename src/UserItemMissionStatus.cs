using System.Collections.Generic;

/// <summary>
/// The user's progress on one client mission as the server keeps it: cleared or not, and a status
/// text holding the new mark, whether the start scenario was played and the mission's own
/// counters.
/// </summary>
public class UserItemMissionStatus
{
	// ステータス文字列のキー
	private const string KEY_NEW = "new";
	private const string KEY_PLAYED_SCENARIO = "scenario";
	private const string KEY_COUNTER = "counter";

	private Dictionary<string, long> counters_ = new Dictionary<string, long>();
	private bool playedScenario_;

	/// <summary>
	/// A mission the user has not seen yet: new, not cleared.
	/// </summary>
	public UserItemMissionStatus(string iMissionId)
	{
		MissionId = iMissionId;
		IsNew = true;
	}

	public UserItemMissionStatus(APICmissionGetMissionStatus.Mission iMission)
	{
		MissionId = iMission.MissionId;
		SetUp(iMission);
	}

	public string MissionId { get; private set; }

	public bool IsClear { get; set; }

	// クリア日時(ミリ秒)
	public long ClearDate { get; private set; }

	// 最終更新日時(ミリ秒)
	public long LastUpdate { get; private set; }

	public bool IsNew { get; set; }

	/// <summary>
	/// A changed mark is sent at once, or the next login would bring the mission back unplayed.
	/// </summary>
	public bool IsPlayedScenario {
		get { return playedScenario_; }
		set {
			if (playedScenario_ != value) {
				playedScenario_ = value;
				SetMissionStatus(null);
			}
		}
	}

	public void SetUp(APICmissionGetMissionStatus.Mission iMission)
	{
		IsClear = iMission.IsClear;
		ClearDate = iMission.ClearDate;
		LastUpdate = iMission.LastUpdate;
		IsNew = true;
		playedScenario_ = false;
		counters_.Clear();

		Dictionary<string, object> data = string.IsNullOrEmpty(iMission.StatusText) ? null : MiniJSON.Json.Deserialize(iMission.StatusText) as Dictionary<string, object>;
		if (data != null) {
			if (data.ContainsKey(KEY_NEW)) {
				IsNew = (bool)data[KEY_NEW];
			}
			if (data.ContainsKey(KEY_PLAYED_SCENARIO)) {
				playedScenario_ = (bool)data[KEY_PLAYED_SCENARIO];
			}
			Dictionary<string, object> counters = data.ContainsKey(KEY_COUNTER) ? data[KEY_COUNTER] as Dictionary<string, object> : null;
			if (counters != null) {
				foreach (KeyValuePair<string, object> counter in counters) {
					counters_[counter.Key] = long.Parse(counter.Value.ToString());
				}
			}
		}
	}

	/// <summary>
	/// Starts the counter at 0; a counter already kept is left as it is.
	/// </summary>
	public void AddCounter(string iName)
	{
		if (!counters_.ContainsKey(iName)) {
			counters_.Add(iName, 0);
		}
	}

	/// <summary>
	/// Adds iInc to the counter and returns the new value; a counter not kept yet starts at 0.
	/// </summary>
	public long GetCounter(string iName, long iInc = 0)
	{
		long value;
		counters_.TryGetValue(iName, out value);
		value += iInc;
		counters_[iName] = value;
		return value;
	}

	/// <summary>
	/// Sends this status to the server; the reply goes to iHandler (none when null). A cleared
	/// mission gets its clear date on its first send.
	/// </summary>
	public bool SetMissionStatus(APIBase.IAPIBaseEventHandler iHandler)
	{
		long now = APIBase.GetEpochMillsAdjustServer();
		if (IsClear && ClearDate == 0) {
			ClearDate = now;
		}
		LastUpdate = now;
		return APICmissionSetMissionStatus.Exec(iHandler, new string[] { MissionId }, IsClear, ClearDate, StatusText, LastUpdate) != null;
	}

	/// <summary>
	/// The status text as the server keeps it: JSON with the new mark, the played scenario and
	/// the counters.
	/// </summary>
	public string StatusText
	{
		get {
			Dictionary<string, object> data = new Dictionary<string, object>();
			data.Add(KEY_NEW, IsNew);
			data.Add(KEY_PLAYED_SCENARIO, IsPlayedScenario);
			Dictionary<string, object> counters = new Dictionary<string, object>();
			foreach (KeyValuePair<string, long> counter in counters_) {
				counters.Add(counter.Key, counter.Value);
			}
			data.Add(KEY_COUNTER, counters);
			return MiniJSON.Json.Serialize(data);
		}
	}
}
