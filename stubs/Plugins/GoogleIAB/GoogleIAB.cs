// Stand-in for the Google Play in-app billing plug-in's calls (GoogleIAB). Billing answers unpaid:
// init reports billing as supported, queryInventory answers with the purchases owned (none unless a
// test made one) and a SkuInfo per SKU asked for whose title and description are the SKU id and
// whose price is "￥" and the SKU id's digits, purchaseProduct fails as cancelled by the user and
// consumeProduct consumes an owned purchase or fails. Only TestNextPurchase, called by a test
// itself, makes a purchase succeed. The answers come as GoogleIABManager's events on the player
// loop.
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

public static class GoogleIAB
{
	private static readonly List<GooglePurchase> owned_ = new List<GooglePurchase>();
	private static string testOrderId_;
	private static string testSignature_;

	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	public static void unbindService()
	{
	}

	public static void enableLogging(bool shouldEnable)
	{
	}

	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> lSkus = new List<GoogleSkuInfo>();
		foreach (string lSku in skus)
		{
			StringBuilder lDigits = new StringBuilder();
			foreach (char lChar in lSku)
			{
				if (lChar >= '0' && lChar <= '9')
				{
					lDigits.Append(lChar);
				}
			}
			GoogleSkuInfo lInfo = new GoogleSkuInfo();
			lInfo.productId = lSku;
			lInfo.title = lSku;
			lInfo.description = lSku;
			lInfo.price = "￥" + (lDigits.Length > 0 ? lDigits.ToString() : "0");
			lSkus.Add(lInfo);
		}
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(owned_), lSkus);
	}

	public static void purchaseProduct(string sku)
	{
		if (owned_.Exists(p => p.productId == sku))
		{
			GoogleIABManager.PurchaseFailed("Unable to buy item (response: 7:Item Already Owned)", 7);
		}
		else if (testOrderId_ != null)
		{
			GooglePurchase lPurchase = new GooglePurchase();
			lPurchase.orderId = testOrderId_;
			lPurchase.productId = sku;
			string lData = JsonSerializer.Serialize(new Dictionary<string, object> {
				{ "orderId", lPurchase.orderId },
				{ "productId", sku },
				{ "purchaseState", 0 },
			});
			string lSignature = testSignature_;
			testOrderId_ = null;
			testSignature_ = null;
			owned_.Add(lPurchase);
			GoogleIABManager.PurchaseSucceeded(lData, lSignature, lPurchase);
		}
		else
		{
			GoogleIABManager.PurchaseFailed("Unable to buy item (response: 1:User Canceled)", 1);
		}
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase lPurchase = owned_.Find(p => p.productId == sku);
		if (lPurchase != null)
		{
			owned_.Remove(lPurchase);
			GoogleIABManager.ConsumePurchaseSucceeded(lPurchase);
		}
		else
		{
			GoogleIABManager.ConsumePurchaseFailed("Unable to consume item (response: 8:Item not owned)");
		}
	}

	/// <summary>
	/// For tests only (nothing in the game or the host calls it): the next purchaseProduct of an SKU
	/// not owned succeeds with this order id and signature, and the SKU is owned until consumed.
	/// </summary>
	public static void TestNextPurchase(string iOrderId, string iSignature)
	{
		testOrderId_ = iOrderId;
		testSignature_ = iSignature;
	}
}
