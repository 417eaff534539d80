/// <summary>
/// platform/sa_payment ラーコインでの支払い。The SKU says what is bought (see PaymentUtils); the reply
/// gives the coins left and one line per item got.
/// </summary>
public class APIPlatformSaPayment : APIBase
{
	/// <summary>
	/// One row per item the payment gave, filled by process in reply order, so row i is the i-th
	/// item line of the reply.
	/// </summary>
	public struct ResultData
	{
		// 支払い結果（"OK" で成功）
		public string ResStr;
		// SKU の主プレフィックス（PaymentUtils、"3" はスロット拡張）
		public string VariationId;
		/// <summary>
		/// TypeId, ItemId and Num describe what this row granted, read as strings and an int
		/// straight from the reply.
		/// </summary>
		public string TypeId;
		public string ItemId;
		public int Num;
		public bool OptFlg;
		public bool TrainingFlg;
	}

	/// <summary>
	/// These are static, so every APIPlatformSaPayment reply overwrites the values of the one
	/// before.
	/// </summary>
	public static string OrderId { get; private set; }
	public static int Racoin { get; private set; }
	/// <summary>
	/// Sizes ResultDatas; a count of 0 leaves an empty array rather than null.
	/// </summary>
	public static int ResSize { get; private set; }
	public static ResultData[] ResultDatas { get; private set; }

	public static APIPlatformSaPayment ExecBuyNormalItem(IAPIBaseEventHandler iHandler, string iCategoryId, string iSubCategoryId
														, string iItemId, string iName, int iPrice, int iCount, int iLotId)
	{
		// A normal item's SKU carries the lot id as an extra part after category, subcategory and
		// item.
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_NORMAL, iCategoryId, iSubCategoryId, iItemId, iLotId), iName, iPrice, iCount);
	}

	public static APIPlatformSaPayment ExecBuyInstant(IAPIBaseEventHandler iHandler, string iInstantType, string iShopId, string iOptId
													 , string iName, int iPrice, int iCount)
	{
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_INSTANT, iInstantType, iShopId, iOptId), iName, iPrice, iCount);
	}

	public static APIPlatformSaPayment ExecBuyReleaseLock(IAPIBaseEventHandler iHandler, string iCategoryId, string iSubCategoryId
														 , string iItemId, string iName, int iPrice, int iCount)
	{
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_RELEASE_LOCK, iCategoryId, iSubCategoryId, iItemId), iName, iPrice, iCount);
	}

	public static APIPlatformSaPayment ExecBuyExpandSlot(IAPIBaseEventHandler iHandler, string iSlotType, string iShopId, int iSlotId
														, string iName, int iPrice, int iCount)
	{
		// The slot id is turned into a string so it can sit among the other string parts of the
		// SKU.
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_EXPAND_SLOT, iSlotType, iShopId, iSlotId.ToString()), iName, iPrice, iCount);
	}

	public static APIPlatformSaPayment ExecBuyGacha(IAPIBaseEventHandler iHandler, string iGachaType, string iShopId, string iGachaId
												   , string iName, int iPrice, int iCount)
	{
		return Exec(iHandler, PaymentUtils.CreateSKUId(PaymentUtils.SKU_TYPE_GACHA, iGachaType, iShopId, iGachaId), iName, iPrice, iCount);
	}

	/// <summary>
	/// Every ExecBuy method ends here once its SKU is built, so the request fields are the same
	/// whatever is bought.
	/// </summary>
	public static APIPlatformSaPayment Exec(IAPIBaseEventHandler iHandler, string iSKUId, string iName, int iPrice, int iCount)
	{
		// amount is price times count, for example price 120 and count 3 send "360", so the caller
		// passes the unit price, not the total.
		return Create<APIPlatformSaPayment>(iHandler, CreateParams("sku_id", iSKUId, "price", iPrice.ToString(), "count", iCount.ToString()
													, "name", iName, "amount", (iPrice * iCount).ToString()));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-entry/platform/sa_payment.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	protected override void process()
	{
		// Order id, coins and row count come first, then ResSize rows of seven values each; the
		// reads must keep this order because each Get call takes the next reply value.
		OrderId = GetStrParam();
		Racoin = GetIntParam();
		ResSize = GetIntParam();
		// The array is sized from ResSize before the loop, so ResultDatas.Length and ResSize agree
		// after each reply.
		ResultDatas = new ResultData[ResSize];
		for (int i = 0; i < ResSize; i++)
		{
			ResultData lData = new ResultData();
			lData.ResStr = GetStrParam();
			lData.VariationId = GetStrParam();
			lData.TypeId = GetStrParam();
			lData.ItemId = GetStrParam();
			lData.Num = GetIntParam();
			lData.OptFlg = GetBoolParam();
			lData.TrainingFlg = GetBoolParam();
			ResultDatas[i] = lData;
		}
	}
}
