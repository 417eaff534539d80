/*
 * Opens a purchase transaction. Each ExecBuy method encodes its purchase kind and ids into an SKU
 * id with PaymentUtils.CreateSKUId and forwards to Exec. Exec sends the SKU with name, price,
 * count, image URL and a computed total. Processing stores OrderId and TransactionId in static
 * properties, where APIPaymentCommitTransaction.Exec later picks them up; ClearStatus empties only
 * TransactionId.
 */
using UnityEngine;

// ==========================================
// アイテム支払い取引を作成する。
// ==========================================
public class APIPaymentCreateTransaction : APIBase
{
	// ==========================================

	public APIPaymentCreateTransaction()
	{
	}
	
	public static string OrderId { get; private set; }
	public static string TransactionId { get; private set; }

	public static APIPaymentCreateTransaction ExecBuyNormalItem(IAPIBaseEventHandler iHandler, string iCategoryId, string iSubCategoryId
															  , string iItemId, string iName, string iURL, int iPrice, int iCount, int iLotId)
	{
		// Only this path passes a lot id. The other kinds use the default 0, which CreateSKUId
		// ignores outside the normal SKU type.
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_NORMAL, iCategoryId, iSubCategoryId, iItemId, iLotId)
				   						, iName, iPrice, iCount, iURL);
	}

	public static APIPaymentCreateTransaction ExecBuyInstant(IAPIBaseEventHandler iHandler, string iInstantType, string iShopId, string iOptId
														   , string iName, string iURL, int iPrice, int iCount)
	{
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_INSTANT, iInstantType, iShopId, iOptId), iName, iPrice, iCount, iURL);
	}

	public static APIPaymentCreateTransaction ExecBuyReleaseLock(IAPIBaseEventHandler iHandler, string iCategoryId, string iSubCategoryId
															   , string iItemId, string iName, string iURL, int iPrice, int iCount)
	{
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_RELEASE_LOCK, iCategoryId, iSubCategoryId
													 , iItemId), iName, iPrice, iCount, iURL);
	}

	public static APIPaymentCreateTransaction ExecBuyExpandSlot(IAPIBaseEventHandler iHandler, string iSlotType, string iShopId, int iSlotId
															  , string iName, string iURL, int iPrice, int iCount)
	{
		// The slot id becomes text so it can fill the item part of the SKU: slot 3 ends up as
		// "0000003".
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_EXPAND_SLOT, iSlotType, iShopId, iSlotId.ToString())
					, iName, iPrice, iCount, iURL);
	}

	public static APIPaymentCreateTransaction ExecBuyGacha(IAPIBaseEventHandler iHandler, string iGachaType, string iShopId, string iGachaId
														 , string iName, string iURL, int iPrice, int iCount)
	{
		// The gacha SKU is built from iGachaId alone. iGachaType and iShopId are passed on, but
		// CreateSKUId's gacha case doesn't use them.
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_GACHA, iGachaType, iShopId, iGachaId), iName, iPrice, iCount, iURL);
	}

	public static APIPaymentCreateTransaction Exec(IAPIBaseEventHandler iHandler, string iSKUId, string iName, int iPrice, int iCount, string iImageUrl)
	{
		// amount is price times count, computed as int: price 120 and count 3 send "360". iURL
		// from the ExecBuy methods arrives here as iImageUrl.
		return Create<APIPaymentCreateTransaction>(iHandler, CreateParams(new string[]{ "sku_id", iSKUId, "price", iPrice.ToString(), "count", iCount.ToString()
												, "name", iName, "image_url", iImageUrl, "amount", (iPrice * iCount).ToString() }));
	}

	public static void ClearStatus()
	{
		TransactionId = string.Empty;
	}

	// 通信リクエスト -- start

	/// <summary>
	/// 通信を行うURLを返します。
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/payment/create_transaction.api");
	}

	// 通信リクエスト -- end
	
	protected override void process()
	{
		// OrderId is read before TransactionId.
		OrderId = GetStrParam();
		TransactionId = GetStrParam();
		NetLog.Log.d(new object[]{ "CreateTransaction.process.TransactionId = ", TransactionId });
	}
}
