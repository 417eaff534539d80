using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ラーコイン購入（Google Play）。The component on the "Purchase" object that the coin shop uses: it runs
/// AppPurchase's flow and sends the results as messages to the object given to Prepare
/// (OnPurchasePrepared, OnPurchasePreparedError, OnPurchaseSuccessful, OnPurchaseError, OnInvaidPatternId).
/// Whether a purchase is paid is decided by the billing plug-in and the server.
/// </summary>
public class RamenIAB : MonoBehaviour, AppPurchase.PurchaseEventListener
{
	private AppPurchase purchase_;
	private GameObject receiver_;

	/// <summary>
	/// 商品一覧を取得する。The list reaches iReceiver as OnPurchasePrepared.
	/// </summary>
	public void Prepare(GameObject iReceiver)
	{
		receiver_ = iReceiver;
		if (purchase_ == null)
		{
			purchase_ = new AppPurchase(this, 0, URLs.IsSGServer());
		}
		purchase_.GetProductList();
	}

	/// <summary>
	/// 購入開始（サーバーのパターン確認からストアの購入へ）
	/// </summary>
	public void Purchase(string iProductId)
	{
		purchase_.StartBuy(iProductId);
	}

	/// <summary>
	/// サーバーに届いていない購入があれば 1。AppPurchase keeps them in PlayerPrefs and tells only
	/// whether there are any.
	/// </summary>
	public int GetQueue()
	{
		return AppPurchase.CheckReceipts() ? 1 : 0;
	}

	/// <summary>
	/// サーバーに届いていない購入を送り直す
	/// </summary>
	public void ProcessQueue()
	{
		purchase_.BuyRacoinAll();
	}

	void OnDestroy()
	{
		if (purchase_ != null)
		{
			purchase_.ClearEvent();
		}
	}

	private void Send(string iMessage, object iValue = null)
	{
		if (receiver_ != null)
		{
			receiver_.SendMessage(iMessage, iValue);
		}
	}

	#region AppPurchase.PurchaseEventListener
	/// <summary>
	/// The store's list (sold in the store and in the player's level range, by price) as the
	/// server's products.
	/// </summary>
	public void OnProductList(List<AppPurchase.ProductItem> iProducts)
	{
		List<APIPlatformSaGetProducts.Product> lProducts = new List<APIPlatformSaGetProducts.Product>();
		foreach (AppPurchase.ProductItem lItem in iProducts)
		{
			foreach (APIPlatformSaGetProducts.Product lProduct in APIPlatformSaGetProducts.Products)
			{
				if (lProduct.ProductId == lItem.id)
				{
					lProducts.Add(lProduct);
					break;
				}
			}
		}
		Send("OnPurchasePrepared", lProducts);
	}

	public void OnError(AppPurchase.Status iStatus, string iReason, APIBase iApi)
	{
		NetLog.Log.d("RamenIAB.OnError status = ", iStatus, ", reason = ", iReason);
		switch (iStatus)
		{
			case AppPurchase.Status.STATUS_GET_PRODUCTS:
			case AppPurchase.Status.STATUS_GET_PRODCUTS2:
				Send("OnPurchasePreparedError");
				break;
			case AppPurchase.Status.STATUS_ERROR_RACOIN:
				Send("OnInvaidPatternId");
				break;
			default:
				Send("OnPurchaseError", iReason);
				break;
		}
	}

	/// <summary>
	/// iCurrentRacoin is the player's coins after the purchase, as the server gave them.
	/// </summary>
	public void OnPaid(int iCurrentRacoin, int iYen, string iOpt)
	{
		Send("OnPurchaseSuccessful", iCurrentRacoin);
	}
	#endregion
}
