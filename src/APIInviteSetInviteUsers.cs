/// <summary>
/// Sends the f array to the set_invite_users endpoint through CreateMultiValueParams with a tab
/// separator. process reads nothing from the reply, so the call keeps no state here.
/// </summary>
public class APIInviteSetInviteUsers : APIBase
{
    public static APIInviteSetInviteUsers Exec(
        APIBase.IAPIBaseEventHandler iHandler, string[] f)
    {
        return APIBase.Create<APIInviteSetInviteUsers>(iHandler,
            APIBase.CreateParams("f", APIBase.CreateMultiValueParams(f, "\t")));
    }

    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-entry/invite/set_invite_users.api");
    }

    protected override bool NeedEncoded()
    {
        return false;
    }

    protected override void process()
    {

    }
}
