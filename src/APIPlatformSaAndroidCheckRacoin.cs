/// <summary>
/// platform/sa_android_check_racoin Google Play での購入前のパターン確認（結果は APIPlatformSaCheckRacoin）。
/// </summary>
public class APIPlatformSaAndroidCheckRacoin : APIPlatformSaCheckRacoin
{
	public static APIPlatformSaAndroidCheckRacoin Exec(IAPIBaseEventHandler iHandler, string iProductId, int iPatternId)
	{
		// The pattern ID goes as decimal text. The inherited process reads back ProductId and a
		// long TransactionId, the same type as the buy request's tran_id.
		return Create<APIPlatformSaAndroidCheckRacoin>(iHandler, CreateParams("product_id", iProductId, "pattern_id", iPatternId.ToString()));
	}

	protected override string GetUrl()
	{
		// This path is under ramen-entry, like the other platform requests.
		return URLs.AddHost("/ramen-entry/platform/sa_android_check_racoin.api");
	}
}
