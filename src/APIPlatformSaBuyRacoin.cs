/// <summary>
/// ラーコイン購入の記録。The request is made by the platform's own class (APIPlatformSaAndroidBuyRacoin);
/// the server checks the store's receipt and gives the player's coins after the purchase.
/// </summary>
public class APIPlatformSaBuyRacoin : APIBase
{
	public static int UserRacoin { get; private set; }

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		UserRacoin = GetIntParam();
	}
}
