 
/// <summary>
/// Asks the entry server to refresh a token, sending GetPreLoginKey.TemporaryCredential as the
/// token and an empty verifier. The one-argument Exec forwards to the two-argument one with a null
/// OptApi. The optional API is attached only after Create returns, and process only writes a log
/// line.
/// </summary>
public class RefreshToken : APIBase
{
    public static RefreshToken Exec(
        APIBase.IAPIBaseEventHandler iHandler)
    {
        return Exec(iHandler, null);
    }

    public static RefreshToken Exec(
        APIBase.IAPIBaseEventHandler iHandler,
        APIBase iOptApi)
    {
        RefreshToken api;
        api = APIBase.Create<RefreshToken>(
            iHandler,
            APIBase.CreateParams(
                "token", GetPreLoginKey.TemporaryCredential,
                "verifier", string.Empty
            )
        );
        api.OptApi = iOptApi;
        return api;
    }

    protected override bool NeedEncoded()
    {
        return true;
    }

    protected override string GetUrl()
    {
        return URLs.AddHostForLogining("/ramen-entry/dispatch/refresh_token.api");
    }

    protected override void process()
    {
        NetLog.Log.d("RefreshToken.Process");
    }
}
