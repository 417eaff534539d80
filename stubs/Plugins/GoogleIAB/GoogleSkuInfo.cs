// Stand-in for the Google Play in-app billing plug-in's product details (GoogleSkuInfo).
public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
	public string description;
}
