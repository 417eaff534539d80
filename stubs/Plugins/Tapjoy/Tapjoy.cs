// Stand-in for the Tapjoy SDK's Unity API (TapjoyUnity.Tapjoy): keeps the user values and events
// that it is given and sends nothing anywhere.
using System.Collections.Generic;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static string UserID { get; private set; }
		public static int UserLevel { get; private set; }
		public static int UserFriendCount { get; private set; }
		public static readonly Dictionary<int, string> UserCohortVariables = new Dictionary<int, string>();
		public static readonly List<string> TrackedEvents = new List<string>();

		public static void SetUserID(string userId)
		{
			UserID = userId;
		}

		public static void SetUserLevel(int userLevel)
		{
			UserLevel = userLevel;
		}

		public static void SetUserFriendCount(int friendCount)
		{
			UserFriendCount = friendCount;
		}

		public static void SetUserCohortVariable(int variableIndex, string value)
		{
			UserCohortVariables[variableIndex] = value;
		}

		public static void TrackEvent(string name, long value = 0)
		{
			TrackedEvents.Add(name);
		}
	}
}
