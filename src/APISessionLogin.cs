/// <summary>
/// Logs in to the game server that LoginSaSp chose, with the auth key that the entry server issued;
/// the reply's ikey goes out with every later request.
/// </summary>
public class APISessionLogin : APIBase
{
	public static APISessionLogin Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APISessionLogin>(iHandler, CreateParams("authkey", LoginSaSp.AuthKey));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/session/login.api");
	}

	/// <summary>
	/// The auth key is already encoded by the entry server.
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		SelfIKey = GetStrParam();
		NetLog.Log.d("APISessionLogin.process.IKey = " + (string.IsNullOrEmpty(SelfIKey) ? "" : "***"));
	}
}
