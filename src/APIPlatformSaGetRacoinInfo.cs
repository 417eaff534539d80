/// <summary>
/// platform/sa_get_racoin_info 所持ラーコインの有料分と無料分。
/// </summary>
public class APIPlatformSaGetRacoinInfo : APIBase
{
	/// <summary>
	/// Paid and free coins are kept apart. Their total is the sum, so 100 paid and 20 free make 120
	/// held.
	/// </summary>
	public static int Racoin { get; private set; }
	public static int RacoinFree { get; private set; }

	public static APIPlatformSaGetRacoinInfo Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIPlatformSaGetRacoinInfo>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_get_racoin_info.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// The paid count is read first, then the free count. Swapping the reads would swap the two
		// balances.
		Racoin = GetIntParam();
		RacoinFree = GetIntParam();
	}
}
