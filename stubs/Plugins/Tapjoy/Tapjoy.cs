// Stand-in for the Tapjoy SDK's Unity API (TapjoyUnity.Tapjoy): takes the user values and events
// that it is given and sends nothing anywhere.
namespace TapjoyUnity
{
	public static class Tapjoy
	{
		public static void SetUserID(string userId)
		{
		}

		public static void SetUserLevel(int userLevel)
		{
		}

		public static void SetUserFriendCount(int friendCount)
		{
		}

		public static void SetUserCohortVariable(int variableIndex, string value)
		{
		}

		public static void TrackEvent(string name, long value = 0)
		{
		}
	}
}
