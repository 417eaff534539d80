/// <summary>
/// platform/sa_set_move_pass 引き継ぎパスワードの設定。Gives the transfer id and the password's
/// expiry in epoch ms.
/// </summary>
public class APIPlatformSaSetMovePass : APIBase
{
	public static string MoveId { get; private set; }
	public static long PassExpire { get; private set; }

	/// <summary>
	/// pass and pass_confirm are both sent as given; nothing is compared or checked here.
	/// </summary>
	public static APIPlatformSaSetMovePass Exec(IAPIBaseEventHandler iHandler, string pass, string pass_confirm)
	{
		return Create<APIPlatformSaSetMovePass>(iHandler, CreateParams("pass", pass, "pass_confirm", pass_confirm));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_set_move_pass.api");
	}

	protected override bool NeedEncoded()
	{
		// Returns true, as sa_set_nickname does, so these password values go through the base
		// class's encoded path.
		return true;
	}

	protected override void process()
	{
		// The transfer id comes before the expiry, and both are read in this order.
		MoveId = GetStrParam();
		PassExpire = GetLongParam();
	}
}
