/// <summary>
/// platform/sa_android_get_products Google Play で売るラーコインの商品一覧（結果は APIPlatformSaGetProducts）。
/// </summary>
public class APIPlatformSaAndroidGetProducts : APIPlatformSaGetProducts
{
	public static APIPlatformSaAndroidGetProducts Exec(IAPIBaseEventHandler iHandler)
	{
		// The request has no parameters. The inherited process fills APIPlatformSaGetProducts'
		// static product list.
		return Create<APIPlatformSaAndroidGetProducts>(iHandler, CreateParams());
	}

	protected override string GetUrl()
	{
		// This path is under ramen-entry, not ramen-game.
		return URLs.AddHost("/ramen-entry/platform/sa_android_get_products.api");
	}
}
