/// <summary>
/// eventlog/get_eventlog2 出来事一覧。FriendMixiId is the other user's MU id ("__SYSTEM__" for a
/// system entry); Opt depends on EventType.
/// </summary>
public class APIEventlogGetEventlog2 : APIBase
{
	/// <summary>
	/// One log entry; FriendName is shown alongside FriendMixiId, and how Opt is read depends on
	/// EventType.
	/// </summary>
	public struct EventItem
	{
		public long EventMSec;
		public int EventType;
		public string FriendMixiId;
		public string FriendName;
		public string Opt;
	}

	public static int ItemCount { get; private set; }
	public static EventItem[] EventItems { get; private set; }

	public static APIEventlogGetEventlog2 Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIEventlogGetEventlog2>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/eventlog/get_eventlog2.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// ItemCount is stored next to EventItems, so the two agree after each reply; each event
		// takes five values, e.g. 3 events take 15 after the count.
		ItemCount = GetIntParam();
		EventItems = new EventItem[ItemCount];
		for (int i = 0; i < ItemCount; i++)
		{
			// The struct is filled locally and then copied into the array slot, so a half-read
			// entry never sits in EventItems.
			EventItem lItem = new EventItem();
			lItem.EventMSec = GetLongParam();
			lItem.EventType = GetIntParam();
			lItem.FriendMixiId = GetStrParam();
			lItem.FriendName = GetStrParam();
			lItem.Opt = GetStrParam();
			EventItems[i] = lItem;
		}
	}
}
