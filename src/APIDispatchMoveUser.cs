/// <summary>
/// dispatch/move_user 引き継ぎIDとパスワードでアカウントをこの端末に移す。Answers the challenge from
/// GetChallengeToken with the stored MU key, as the login does.
/// </summary>
public class APIDispatchMoveUser : APIBase
{
	public static APIDispatchMoveUser Exec(IAPIBaseEventHandler iHandler, string challenge, string response, string move_id, string pass)
	{
		return Create<APIDispatchMoveUser>(iHandler, CreateParams("challenge", challenge, "response", response, "move_id", move_id, "pass", pass));
	}

	protected override string GetUrl()
	{
		return URLs.AddHostForLogining("ramen-entry/dispatch/move_user.api");
	}

	protected override bool NeedEncoded()
	{
		return true;
	}
}
