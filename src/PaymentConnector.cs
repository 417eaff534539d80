using UnityEngine;

/// <summary>
/// Purchase entry points. Each one forwards its arguments unchanged to APIPlatformSaPayment, and
/// the class holds no state, so an instance is never needed.
/// </summary>
public class PaymentConnector
{

	public PaymentConnector() {}

	/// <summary>
	/// 通常アイテム購入
	/// </summary>
	/// <param name='iHandler'>
	/// I handler.
	/// </param>
	/// <param name='iCategoryId'>
	/// I category identifier.
	/// </param>
	/// <param name='iSubCategoryId'>
	/// I sub category identifier.
	/// </param>
	/// <param name='iItemId'>
	/// I item identifier.
	/// </param>
	/// <param name='iName'>
	/// I name.
	/// </param>
	/// <param name='iPrice'>
	/// I price.
	/// </param>
	/// <param name='iCount'>
	/// I count.
	/// </param>
	public static void StartBuyNormalItem(
		APIBase.IAPIBaseEventHandler iHandler, string iCategoryId, string iSubCategoryId, string iItemId, string iName, int iPrice, int iCount, int iLotId)
	{
		// iLotId is passed last, after iCount.
		APIPlatformSaPayment.ExecBuyNormalItem(iHandler, iCategoryId, iSubCategoryId, iItemId, iName, iPrice, iCount, iLotId);
	}

	/// <summary>
	/// 緊急アイテム購入
	/// </summary>
	/// <param name='iHandler'>
	/// I handler.
	/// </param>
	/// <param name='iInstantType'>
	/// I instant type.
	/// </param>
	/// <param name='iShopId'>
	/// I shop identifier.
	/// </param>
	/// <param name='iOptId'>
	/// I opt identifier.
	/// </param>
	/// <param name='iName'>
	/// I name.
	/// </param>
	/// <param name='iPrice'>
	/// I price.
	/// </param>
	/// <param name='iCount'>
	/// I count.
	/// </param>
	public static void StartBuyInstant(
		APIBase.IAPIBaseEventHandler iHandler, string iInstantType, string iShopId, string iOptId, string iName, int iPrice, int iCount)
	{
		// The instant type, shop and option ids are forwarded as strings.
		APIPlatformSaPayment.ExecBuyInstant(iHandler, iInstantType, iShopId, iOptId, iName, iPrice, iCount);
	}

	/// <summary>
	/// ロック解除小道具購入
	/// </summary>
	/// <param name='iHandler'>
	/// I handler.
	/// </param>
	/// <param name='iCategoryId'>
	/// I category identifier.
	/// </param>
	/// <param name='iSubCategoryId'>
	/// I sub category identifier.
	/// </param>
	/// <param name='iItemId'>
	/// I item identifier.
	/// </param>
	/// <param name='iName'>
	/// I name.
	/// </param>
	/// <param name='iPrice'>
	/// I price.
	/// </param>
	/// <param name='iCount'>
	/// I count.
	/// </param>
	public static void StartBuyReleaseLock(
		APIBase.IAPIBaseEventHandler iHandler, string iCategoryId, string iSubCategoryId, string iItemId, string iName, int iPrice, int iCount)
	{
		// No range check happens here, so iPrice and iCount reach APIPlatformSaPayment as given.
		APIPlatformSaPayment.ExecBuyReleaseLock(iHandler, iCategoryId, iSubCategoryId, iItemId, iName, iPrice, iCount);
	}

	/// <summary>
	/// スロット購入
	/// </summary>
	/// <param name='iHandler'>
	/// I handler.
	/// </param>
	/// <param name='iSlotType'>
	/// I slot type.
	/// </param>
	/// <param name='iShopId'>
	/// I shop identifier.
	/// </param>
	/// <param name='iSlotId'>
	/// I slot identifier.
	/// </param>
	/// <param name='iName'>
	/// I name.
	/// </param>
	/// <param name='iPrice'>
	/// I price.
	/// </param>
	/// <param name='iCount'>
	/// I count.
	/// </param>
	public static void StartBuyExpandSlot(
		APIBase.IAPIBaseEventHandler iHandler, string iSlotType, string iShopId, int iSlotId, string iName, int iPrice, int iCount)
	{
		// iSlotId is an int here, while the other purchase ids are strings.
		APIPlatformSaPayment.ExecBuyExpandSlot(iHandler, iSlotType, iShopId, iSlotId, iName, iPrice, iCount);
	}

	/// <summary>
	/// ガチャ購入
	/// </summary>
	/// <param name='iHandler'>
	/// I handler.
	/// </param>
	/// <param name='iGachaType'>
	/// I gacha type.
	/// </param>
	/// <param name='iShopId'>
	/// I shop identifier.
	/// </param>
	/// <param name='iGachaId'>
	/// I gacha identifier.
	/// </param>
	/// <param name='iName'>
	/// I name.
	/// </param>
	/// <param name='iPrice'>
	/// I price.
	/// </param>
	/// <param name='iCount'>
	/// I count.
	/// </param>
	public static void StartBuyGacha(
		APIBase.IAPIBaseEventHandler iHandler, string iGachaType, string iShopId, string iGachaId, string iName, int iPrice, int iCount)
	{
		APIPlatformSaPayment.ExecBuyGacha(iHandler, iGachaType, iShopId, iGachaId, iName, iPrice, iCount);
	}
}
