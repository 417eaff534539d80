/// <summary>
/// information/information_show お知らせ取得
/// </summary>
public class APIInformationInformationShow : APIBase
{
	/// <summary>
	/// お知らせ(タイトルなしは店内イベント)
	/// </summary>
	public struct InformationItem
	{
		public string Title;
		public string Body;
	}

	public static InformationItem[] InformationItems { get; private set; }

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="type">お知らせの種別</param>
	public static APIInformationInformationShow Exec(IAPIBaseEventHandler iHandler, int type)
	{
		// The kind of notice is sent as its decimal string under "type".
		return Create<APIInformationInformationShow>(iHandler, CreateParams("type", type.ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/information/information_show.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// A count, then a title and a body per notice: with 2 notices the reply holds 1 + 4
		// values. An empty title is kept as is; per the struct's note it marks an in-shop event.
		int lCount = GetIntParam();
		InformationItems = new InformationItem[lCount];
		for (int i = 0; i < lCount; i++)
		{
			InformationItem lItem = new InformationItem();
			lItem.Title = GetStrParam();
			lItem.Body = GetStrParam();
			// InformationItems is rebuilt on each call, so earlier notices do not stay.
			InformationItems[i] = lItem;
		}
	}
}
