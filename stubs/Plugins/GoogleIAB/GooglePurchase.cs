// Stand-in for the Google Play in-app billing plug-in's purchase record (GooglePurchase).
public class GooglePurchase
{
	public string orderId;
	public string productId;
}
