using System.Collections.Generic;

/// <summary>
/// Client missions in the master's order. The master list holds every mission; the Get* methods pick
/// the ones that are open to the user now: not before the parent mission is cleared, inside the
/// user's level range, on the mission's day and inside its dates and daily hours.
/// </summary>
public class ClientMissionList : List<ItemClientMission>
{
	// 条件にトリガーの無いミッションを選ぶトリガー名
	const string WITHOUT_TRIGGER = "without_trigger";

	/// <summary>
	/// Open missions that are new to the user, as counted by the last RecalcNewCount.
	/// </summary>
	public int NewCount { get; private set; }

	public ItemClientMission GetMission(string iMissionId)
	{
		return Find(item => item.MissionId == iMissionId);
	}

	/// <summary>
	/// Open missions for the trigger: an empty trigger takes every open mission,
	/// "without_trigger" the ones whose condition has no trigger. iClear 0 takes cleared and
	/// uncleared ones, 1 only the uncleared.
	/// </summary>
	public ClientMissionList GetMissions(string iTrigger, int iClear)
	{
		ClientMissionList list = new ClientMissionList();
		foreach (ItemClientMission mission in this) {
			if (iClear != 0 && mission.IsClear) {
				continue;
			}
			if (!isTrigger(mission, iTrigger) || !isOpen(mission)) {
				continue;
			}
			list.Add(mission);
		}
		return list;
	}

	public ClientMissionList GetIncompleteMissions(string iTrigger)
	{
		return GetMissions(iTrigger, 1);
	}

	public void RecalcNewCount()
	{
		int count = 0;
		foreach (ItemClientMission mission in GetIncompleteMissions(string.Empty)) {
			if (mission.IsNew) {
				++count;
			}
		}
		NewCount = count;
	}

	bool isTrigger(ItemClientMission iMission, string iTrigger)
	{
		if (string.IsNullOrEmpty(iTrigger)) {
			return true;
		}
		if (iTrigger == WITHOUT_TRIGGER) {
			return iMission.Cond.Trigger == string.Empty;
		}
		return iMission.Cond.Trigger == iTrigger;
	}

	bool isOpen(ItemClientMission iMission)
	{
		// 親ミッションのクリアで解禁
		if (!string.IsNullOrEmpty(iMission.ParentMissionId)) {
			ItemClientMission parent = iMission.Parent;
			if (parent == null || !parent.IsClear) {
				return false;
			}
		}

		long level = StatusAccessor.Status.MyStatus.Level;
		if (level < iMission.MinLevel || (iMission.MaxLevel > 0 && level > iMission.MaxLevel)) {
			return false;
		}

		// StartDate/EndDate/StartTime/EndTime are in ramen time (see MissionTimer); 0 is no bound
		long now = MissionTimer.GetRamenTime();
		if ((iMission.StartDate > 0 && now < iMission.StartDate) || (iMission.EndDate > 0 && now >= iMission.EndDate)) {
			return false;
		}
		if ((iMission.StartTime > 0 && now < iMission.StartTime) || (iMission.EndTime > 0 && now >= iMission.EndTime)) {
			return false;
		}
		if (iMission.DayOfWeek > 0) {
			// DayOfWeek は 1 が日曜 (ItemClientMission.TimeLeft と同じ)
			System.DateTime day = new System.DateTime(now * 10000);
			if (iMission.DayOfWeek != (int)day.DayOfWeek + 1) {
				return false;
			}
		}
		return true;
	}
}
