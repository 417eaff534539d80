/// <summary>
/// A thank-you letter the user received for a bottle.
/// </summary>
public class UserItemThanks
{
	public UserItemThanks(APIBottleReceiveThanks.ThanksItem iItem)
	{
		RID = iItem.RId;
		NickName = iItem.NickName;
	}

	// お礼をくれたユーザー
	public string RID { get; private set; }

	public string NickName { get; private set; }
}
