/// <summary>
/// ラーコイン購入前のパターン確認。The request is made by the platform's own class
/// (APIPlatformSaAndroidCheckRacoin); the server refuses a pattern that may not be bought now.
/// </summary>
public class APIPlatformSaCheckRacoin : APIBase
{
	public static string ProductId { get; private set; }
	public static long TransactionId { get; private set; }

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		ProductId = GetStrParam();
		TransactionId = GetLongParam();
	}
}
