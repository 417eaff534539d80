/// <summary>
/// client/get_client_data クライアントデータ取得
/// </summary>
public class APIClientGetClientData : APIBase
{
	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	/// <param name="iKeys">取得するキー("ALL"で全て)</param>
	public static APIClientGetClientData Exec(IAPIBaseEventHandler iHandler, string[] iKeys)
	{
		// The keys travel as one "keys" parameter, joined by CreateMultiValueParams with "," as
		// the separator; per the doc comment, passing "ALL" asks for every key.
		return Create<APIClientGetClientData>(iHandler, CreateParams("keys", CreateMultiValueParams(iKeys, ",")));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/client/get_client_data.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
}
