/// <summary>
/// Sends a user key and one key string to the set_present_key endpoint as two plain parameters.
/// process reads nothing from the reply, so the call keeps no state here.
/// </summary>
public class APIPresentSetPresentKey : APIBase
{
    public static APIPresentSetPresentKey Exec(
        APIBase.IAPIBaseEventHandler iHandler, string userkey, string key)
    {
        return APIBase.Create<APIPresentSetPresentKey>(
			iHandler,
			APIBase.CreateParams(
			    "userkey", userkey, 
			    "key", key)
		);
    }
    
    protected override string GetUrl()
    {
        return URLs.AddHost("/ramen-entry/present/set_present_key.api");
    }
    
    protected override bool NeedEncoded()
    {
        return false;
    }
    
    protected override void process()
    {
    }
}
