/// <summary>
/// Sends a user key and a list of present ids to the finish_presents endpoint, with the ids passed
/// through CreateMultiValueParams and a tab separator. process reads nothing from the reply.
/// </summary>
public class APIPresentFinishPresents : APIBase
{
    public static APIPresentFinishPresents Exec(
        APIBase.IAPIBaseEventHandler iHandler, string userkey, string[] pid)
    {
        return APIBase.Create<APIPresentFinishPresents>(
			iHandler,
			APIBase.CreateParams(
			    "userkey", userkey, 
			    "pid", APIBase.CreateMultiValueParams(pid, "\t"))
		);
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-entry/present/finish_presents.api");
    }
    
    protected override bool NeedEncoded()
    {
        return false;
    }
    
    protected override void process()
    {
    }
}
