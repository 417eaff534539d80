using UnityEngine;

/// <summary>
/// Ad-tracking events (LTV points of the tutorial and scenarios, mission clears). Stand-in for the
/// tracking SDK: each event is written to the log and sent nowhere.
/// </summary>
public class FoxUtils
{
	public static void CallLtv(int iId, string iParam)
	{
		Debug.Log("FoxUtils.CallLtv " + iId + " " + iParam);
	}

	/// <summary>
	/// iFox is the mission's "fox" value; a mission without one sends nothing.
	/// </summary>
	public static void CallMission(string iFox)
	{
		if (string.IsNullOrEmpty(iFox))
		{
			return;
		}
		Debug.Log("FoxUtils.CallMission " + iFox);
	}
}
