/// <summary>
/// platform/sa_android_buy_racoin Google Play の購入データと署名をサーバーに渡す（結果は APIPlatformSaBuyRacoin）。
/// </summary>
public class APIPlatformSaAndroidBuyRacoin : APIPlatformSaBuyRacoin
{
	public static APIPlatformSaAndroidBuyRacoin Exec(IAPIBaseEventHandler iHandler, long iTId, string iPurchaseData, string iSignature)
	{
		// The long transaction ID goes as decimal text, and the purchase data and signature are
		// sent as given. The inherited process reads the reply into UserRacoin.
		return Create<APIPlatformSaAndroidBuyRacoin>(iHandler, CreateParams("tran_id", iTId.ToString(), "purchase_data", iPurchaseData, "signature", iSignature));
	}

	protected override string GetUrl()
	{
		// This path is under ramen-entry, not ramen-game like the game APIs.
		return URLs.AddHost("/ramen-entry/platform/sa_android_buy_racoin.api");
	}
}
