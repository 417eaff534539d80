using System.Collections.Generic;

/// <summary>
/// The user's status of each client mission.
/// </summary>
public class MissionStatusList : List<UserItemMissionStatus>
{
	public UserItemMissionStatus GetStatus(string iMissionId)
	{
		return Find(status => status.MissionId == iMissionId);
	}

	/// <summary>
	/// Takes the statuses of APICmissionGetMissionStatus. A status already in the list is updated
	/// in place, so missions holding it keep seeing it.
	/// </summary>
	public void SetUp()
	{
		for (int i = 0; i < APICmissionGetMissionStatus.StatusNum; i++) {
			APICmissionGetMissionStatus.Mission mission = APICmissionGetMissionStatus.Missions[i];
			UserItemMissionStatus status = GetStatus(mission.MissionId);
			if (status != null) {
				status.SetUp(mission);
			} else {
				Add(new UserItemMissionStatus(mission));
			}
		}
	}
}
