/// <summary>
/// Polls a notification endpoint and keeps the results in static properties: the next allowed poll
/// time, an update flag, and several pending counts. Exec only creates a request once the
/// server-adjusted clock has passed NextTime, unless the caller forces it. ShowUpdate shows an
/// update dialog at most once per API version. When process sees a new result API version, it
/// clears Shown so the dialog can appear again. IsAvailableVersion gates the operation on
/// APIVersion being at least AVAILABLE_API_VERSION.
/// </summary>
public class APIOperationGetNotification : APIBase
{
	/// <summary>
	/// Set by ShowUpdate and cleared by process when the result API version changes.
	/// </summary>
	public static bool Shown;

	/// <summary>
	/// Holds the last result API version seen, so that process can detect a change.
	/// </summary>
	private static uint apiVersion;

	/// <summary>
	/// The default dialog callback is created once and then reused on later calls.
	/// </summary>
	private static QueryDialog.OnCloseDelegate tf;

	public int AVAILABLE_API_VERSION = 100;

	public static APIOperationGetNotification Exec(APIBase.IAPIBaseEventHandler iHandler, bool iForce)
	{
		// Returns null when polling is too soon and not forced, so callers must handle a null
		// result.
		if (Callable || iForce)
		{
			return Create<APIOperationGetNotification>(iHandler, CreateParams(new string[0]));
		}
		return null;
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_notification.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override bool IsAvailableVersion()
	{
		return APIBase.APIVersion >= AVAILABLE_API_VERSION;
	}

	/// <summary>
	/// Compares the server-adjusted epoch milliseconds with NextTime. NextTime is 0 until the first
	/// successful response, so the first poll is allowed.
	/// </summary>
	public static bool Callable => GetEpochMillsAdjustServer() > NextTime;

	public static long NextTime
	{
		get;
		private set;
	}

	public static bool HasUpdate
	{
		get;
		private set;
	}

	public static int PresentBoxCount
	{
		get;
		private set;
	}

	public static int BossReqCount
	{
		get;
		private set;
	}

	public static int FriendReqCount
	{
		get;
		private set;
	}

	public static int ThanksGachaCount
	{
		get;
		private set;
	}

	/// <summary>
	/// Returns true only when the dialog was actually shown. Passing no delegate uses the default
	/// callback, which opens the update URL on a positive answer.
	/// </summary>
	public static bool ShowUpdate(QueryDialog.OnCloseDelegate iDelegate = null)
	{
		bool num = HasUpdate && !Shown;
		if (num)
		{
			Shown = true;
			if (iDelegate == null)
			{
				if (tf == null)
				{
					tf = delegate(bool iPositive)
					{
						if (iPositive)
						{
							OpenBrowser.Open(OpenBrowser.GetVerUpURL());
						}
					};
				}
				iDelegate = tf;
			}
			QueryDialog.Show("新しいバージョンがあります。\n\nアップデートしますか？", iDelegate, false);
		}
		return num;
	}

	/// <summary>
	/// Overrides the parsed count directly, and the next successful process replaces it again.
	/// </summary>
	public static void SetPresentBoxCountForV2Tutorial(int iCount)
	{
		PresentBoxCount = iCount;
	}

	protected override void process()
	{
		// Fields are parsed only on success, so on failure the previous values are kept.
		if (Success)
		{
			NextTime = GetLongParam();
			HasUpdate = GetBoolParam();
			PresentBoxCount = GetIntParam();
			BossReqCount = GetIntParam();
			FriendReqCount = GetIntParam();
			ThanksGachaCount = GetIntParam();
			// Runs after the fields are parsed. A changed version re-arms the update dialog, while
			// the same version leaves Shown as it was.
			if (apiVersion != ResultAPIVer)
			{
				Shown = false;
				apiVersion = ResultAPIVer;
			}
		}
	}
}
