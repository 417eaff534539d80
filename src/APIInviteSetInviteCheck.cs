/// <summary>
/// Sends invite ids to the set_invite_check endpoint, passing the array through
/// CreateMultiValueParams with a tab separator. process reads nothing from the reply, so the call
/// keeps no state here.
/// </summary>
public class APIInviteSetInviteCheck : APIBase
{
    public static APIInviteSetInviteCheck Exec(
        APIBase.IAPIBaseEventHandler iHandler, string[] iid)
    {
        return APIBase.Create<APIInviteSetInviteCheck>(iHandler,
            APIBase.CreateParams("iid", APIBase.CreateMultiValueParams(iid, "\t")));
    }

    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-entry/invite/set_invite_check.api");
    }

    protected override bool NeedEncoded()
    {
        return false;
    }

    protected override void process()
    {

    }
}
