/*
 * Runs in-app purchases of the game currency through the GoogleIAB plugin and keeps a game server
 * in step with the store. Listing goes GetProductList, then the server product API, then
 * queryInventory, and ends in listener.OnProductList. Buying goes StartBuy, CheckRacoin, then
 * BuyRacoin and purchaseProduct; the purchase events reach CallBuyRacoinApiAndroid, which sends
 * purchase data and signature to the server, and a server success consumes the item and calls
 * OnPaid. Requests not yet confirmed are saved to PlayerPrefs as delimited text so BuyRacoinAll
 * can resend them later. The receipt map, SKU, transaction id and purchase-data queues are static,
 * so every instance shares them, and the constructor must run first because it creates them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 購入処理
/// </summary>
public class AppPurchase : APIBase.IAPIBaseEventHandler
{
	#region const

	/// <summary>
	/// PlayerPrefs でのレシート保管キー
	/// </summary>
	private const string PREF_RECEIPT = "RECEIPTS";

	/// <summary>
	/// 即時行われるトランザクション ID
	/// 購入処理前に書くこと
	/// </summary>
	private const string TRANSACTION_ID = "TRANSACTION_ID";
	
	/// <summary>
	/// キャッシュ終了時点での待ちのトランザクションを保存
	/// </summary>
	private const string WAITING_TRANSACTIONS = "WAITING_TRANSACTIONS";

	/// <summary>
	/// 必要ないんだけどこのプレフィックスのついたお金を失くしたレシートを
	/// API に渡してごめんなさいする時に余分に保管されるキー
	/// </summary>
	private const string LOST_RECEIPT_PREFIX = "LOST_RECEIPT_";
	
	/// <summary>
	/// 「:」レシート毎の区切り
	/// </summary>
	private const char RECEIPT_SEP = ':';
	
	/// <summary>
	/// 「;」レシート内のSKU と TId の区切り
	/// </summary>
	private const char SKU_SEP = ';';
	
	/// <summary>
	/// 「,」レシートのセットの区切り
	/// </summary>
	private const char RECEIPT_LIST_SEP = ',';
	
	/// <summary>
	/// 「\t」SKU のセットの区切り
	/// </summary>
	private const char SKU_LIST_SEP = '\t';

	/// <summary>
	/// The constructor passes one of these two keys to GoogleIAB.init, chosen by its isSG argument.
	/// </summary>
	private const string PUBLIC_KEY_SG = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_SG";
	private const string PUBLIC_KEY_PRIRAVIA = "YOUR_GOOGLE_PLAY_PUBLIC_KEY_PRIRAVIA";

	#endregion

	/// <summary>
	/// レシートを保持しているだけの Dictionary
	/// </summary>
	private static Dictionary<string, string> receipts = null;

	/// <summary>
	/// 静的な何かがイニシャライズされたかどうか（自動追加）
	/// </summary>
	private static bool initialized = false;

	/// <summary>
	/// 購入処理のリスナ
	/// </summary>
	private PurchaseEventListener listener;

	/// <summary>
	/// 現在の購入状況
	/// </summary>
	private Status current;

	/// <summary>
	/// 購入金額（円）
	/// </summary>
	private static int yen;

	/// <summary>
	/// レシート内の区切り
	/// </summary>
	private static char sep;

	/// <summary>
	/// レシートのリストの区切り
	/// </summary>
	private static char listSep;

	/// <summary>
	/// Hold the SKU and transaction id of the purchase BuyRacoin started most recently. Later store
	/// and server callbacks read them instead of taking parameters.
	/// </summary>
	private static string androidSKU;
	private static long androidTId;
	/// <summary>
	/// Two parallel FIFO queues: entry i of one belongs with entry i of the other.
	/// onPurchaseComplete and BuyRacoinAll fill them, and CallBuyRacoinApiAndroid takes from the
	/// front of both together.
	/// </summary>
	private static List<string> androidPurchaseData;
	private static List<string> androidSignature;
	/// <summary>
	/// Set only by onBillingSupported. Until then GetProductList sets androidPleaseCallGetProducts,
	/// and the listing runs once billing reports support.
	/// </summary>
	private bool androidIABInitialized;
	private bool androidPleaseCallGetProducts;
	/// <summary>
	/// The last purchase data and signature sent to the server, kept so a failed Android buy call
	/// in APIEventHandler can save them again.
	/// </summary>
	private string androidLastPurchaseData;
	private string androidLastSignature;
	/// <summary>
	/// Becomes true once the store reports a completed purchase. onAndroidPurchaseFailed reads it
	/// to decide whether the purchase still has to be reported to the server.
	/// </summary>
	private bool androidPurchaseCompleted;
	/// <summary>
	/// The last buy API that succeeded. After the item is consumed, its nonce finds the saved entry
	/// to delete.
	/// </summary>
	private APIPlatformSaBuyRacoin saBuyRacoin;
	private static bool StorekitInitialized;
	/// <summary>
	/// Copied from APIPlatformSaGetProducts.RacoinTM each time the server product list loads
	/// successfully.
	/// </summary>
	public int racoinTM;

	#region member

	/// <summary>
	/// バイ！
	/// </summary>
	/// <param name="iListener"></param>
	/// <param name="iYen"></param>
	/// <param name="isSG"></param>
	public AppPurchase(PurchaseEventListener iListener, int iYen, bool isSG)
	{
		listener = iListener;

		// yen is static, so passing 0 keeps the amount an earlier instance or StartBuy set.
		if (iYen != 0)
		{
			yen = iYen;
		}
		// The collections are static and created only once, so a new instance keeps receipts and
		// queued purchase data left by earlier ones.
		if (receipts == null)
		{
			receipts = new Dictionary<string, string>();
		}
		if(androidPurchaseData == null)
		{
			androidPurchaseData = new List<string>();
		}
		if(androidSignature == null)
		{
			androidSignature = new List<string>();
		}
		
		// These static separators are set on every construction, and every method that parses or
		// writes saved entries reads them, so the constructor must run before any of those
		// methods.
		sep = SKU_SEP;
		listSep = SKU_LIST_SEP;
		androidIABInitialized = false;
		androidPleaseCallGetProducts = false;

		// Drops any earlier billing service binding before init is called with the chosen key.
		GoogleIAB.unbindService();
		if(isSG)
		{
			GoogleIAB.init(PUBLIC_KEY_SG);
		}
		else
		{
			GoogleIAB.init(PUBLIC_KEY_PRIRAVIA);
		}
		GoogleIAB.enableLogging(true);
		
		// billingNotSupported and queryInventoryFailed both go to onPurchaseFailed, which reports
		// the current status to the listener with no API object.
		GoogleIABManager.billingSupportedEvent += onBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += onPurchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent += onQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += onPurchaseFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += onPurchaseComplete;
		GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += onAndroidPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += onConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += onConsumePurchaseFailed;
	}

	/// <summary>
	/// クラスをふっ飛ばす時に呼ばれちゃいけないイベントのハンドラの削除を行う（手動追加）
	/// </summary>
	public void ClearEvent()
	{
		// Removes seven of the handlers and leaves the two billing-support handlers in place. The
		// empty catch ignores any exception thrown during removal.
		try	// 初期化されてなくても例外起こさずスルー
		{
			GoogleIABManager.queryInventorySucceededEvent -= onQueryInventorySucceeded;
			GoogleIABManager.queryInventoryFailedEvent -= onPurchaseFailed;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= onPurchaseComplete;
			GoogleIABManager.purchaseSucceededEvent -= onPurchaseSucceeded;
			GoogleIABManager.purchaseFailedEvent -= onAndroidPurchaseFailed;
			GoogleIABManager.consumePurchaseSucceededEvent -= onConsumePurchaseSucceeded;
			GoogleIABManager.consumePurchaseFailedEvent -= onConsumePurchaseFailed;
		}
		catch
		{
		}
	}

	/// <summary>
	/// 静的イニシャライズ（自動追加）
	/// </summary>
	static AppPurchase()
	{
	}

	/// <summary>
	/// StoreKit の初期化ロジック（手動追加）
	/// </summary>
	public static void StorekitInitialize()
	{
		// Android
		// 処理なし
	}

	/// <summary>
	/// レシート削除
	/// </summary>
	/// <param name="iSender"></param>
	private void DeleteReceipt(APIBase iSender, string iReceiptOrSKU = null)
	{
		// The API's nonce is the key into receipts. If that nonce was never saved, neither the map
		// nor PlayerPrefs changes.
		string receipt;
		if (receipts.TryGetValue(iSender.Nonce, out receipt))
		{
			string receiptsString = PlayerPrefs.GetString(PREF_RECEIPT);
			NetLog.Log.d("AppPurchase.DeleteReceipt.receipt = ", receipt);
			NetLog.Log.d("AppPurchase.DeleteReceipt.receipts.before = ", receiptsString);
			
			receipts.Remove(iSender.Nonce);
			// Rebuilds the saved list, dropping each entry whose first field equals the recorded
			// receipt or SKU and removing its waiting transaction as well.
			string[] strReceiptList = receiptsString.Split(listSep);
			StringBuilder stb = new StringBuilder();
			foreach (string receiptLine in strReceiptList)
			{
				string[] strReceipt = receiptLine.Split(sep);
				if (strReceipt.Length > 0)
				{
					if (strReceipt[0] == receipt)
					{
						RemoveWaitingTransactionsByReceipt(receipt);
					}
					else
					{
						// Each kept entry is prefixed with a comma and the leading comma is
						// trimmed afterwards. For example, kept entries "a;1" and "b;2" build
						// ",a;1,b;2", which becomes "a;1,b;2".
						stb.Append(",");
						stb.Append(receiptLine);
					}
				}
			}
			receiptsString = stb.ToString();
			if (receiptsString.StartsWith(","))
			{
				receiptsString = receiptsString.Substring(1);
			}
			NetLog.Log.d("AppPurchase.DeleteReceipt.receipts.after = ", receiptsString);
			PlayerPrefs.SetString(PREF_RECEIPT, receiptsString);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// SKU 削除
	/// </summary>
	/// <param name="iSKU"></param>
	private void RemoveSKU(string iSKU)
	{
		// Uses the same filtering as DeleteReceipt, but drops every saved entry for the SKU
		// without any nonce lookup, and the in-memory receipts map is left unchanged.
		string receiptsString = PlayerPrefs.GetString(PREF_RECEIPT);
		NetLog.Log.d("AppPurchase.RemoveSKU.receipts.before = ", receiptsString);
		string[] strReceiptList = receiptsString.Split(listSep);
		StringBuilder stb = new StringBuilder();
		foreach (string receiptLine in strReceiptList)
		{
			string[] strReceipt = receiptLine.Split(sep);
			if (strReceipt.Length > 0)
			{
				if (strReceipt[0] != iSKU)
				{
					stb.Append(",");
					stb.Append(receiptLine);
				}
			}
		}
		receiptsString = stb.ToString();
		if (receiptsString.StartsWith(","))
		{
			receiptsString = receiptsString.Substring(1);
		}
		NetLog.Log.d("AppPurchase.RemoveSKU.receipts.after = ", receiptsString);
		PlayerPrefs.SetString(PREF_RECEIPT, receiptsString);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 「まだ終わらせていないよ」トランザクションを終わらせる
	/// </summary>
	private void FinishLastTransaction()
	{
		// iPhone 固有の話。Android では処理なし
	}

	/// <summary>
	///  API からのイベントハンドラ
	/// </summary>
	/// <param name="iSender"></param>
	/// <param name="iSuccess"></param>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		// Handles results from every server API this class starts, telling them apart by the
		// runtime type of iSender.
		NetLog.Log.d("AppPurchase.APIEventHandler sender = ", iSender, ", success = ", iSuccess);
		if (!iSuccess)
		{
			NetLog.Log.d("AppPurchase.APIEventHandler code = ", iSender.ResultCode);
			FinishLastTransaction();
			// Sets the status that the OnError call below will report. This code does not return
			// early.
			if (iSender.ResultCode == 5031)
			{
				// ラーコインパターンが既に存在する
				current = Status.STATUS_ERROR_RACOIN;
			}
			// For these codes the saved entry is deleted, and handling then continues to the
			// re-save check and the listener.
			if (iSender.ResultCode == 5030 ||
					iSender.ResultCode == 5025)
			{
				// レシートが駄目作戦
				DeleteReceipt(iSender);
			}
			// Codes 5032 and 5034 return without notifying the listener.
			if (iSender.ResultCode == 5032)
			{
				DeleteReceipt(iSender);
				// Android
				return;
			}
			// Clears both the nonce entry and every entry for the SKU, then consumes the item. The
			// outcome arrives through onConsumePurchaseSucceeded or onConsumePurchaseFailed.
			if (iSender.ResultCode == 5034)
			{
				// 複数回購入したことにする
				DeleteReceipt(iSender);
				RemoveSKU(androidSKU);
				GoogleIAB.consumeProduct(androidSKU);
				// Android
				return;
			}
			else
			{
				// Android
				if(iSender is APIPlatformSaAndroidBuyRacoin && !receipts.ContainsKey(iSender.Nonce))
				{
					// 保管したデータで再びデータ保存
					NetLog.Log.d("AppPurchase.APIEventHandler.Error.ReSave!",
					             ", sku = ", androidSKU,
					             ", TId = ", androidTId,
					             ", data = ", androidLastPurchaseData,
					             ", Sign = ", androidLastSignature);
					// On any other failure of the Android buy call, the last purchase data and
					// signature are stored under this nonce (unless already stored) so BuyRacoinAll
					// can resend them.
					SaveBuyRequest(iSender.Nonce, androidSKU,
					               androidTId,
					               androidLastPurchaseData,
					               androidLastSignature);
				}
			}
			// The listener receives the status current at failure time, the API's error message
			// and the API itself.
			NetLog.Log.d("AppPurchase.APIEventHandler.Error.listener = ", listener);
			if (listener != null)
			{
				listener.OnError(current, iSender.ErrorMsg, iSender);
			}
		}
		else
		{
			// The server product list has arrived. On a device the store is queried next;
			// otherwise a placeholder list goes straight to the listener.
			if (iSender is APIPlatformSaGetProducts)
			{
				racoinTM = APIPlatformSaGetProducts.RacoinTM;
				current = Status.STATUS_GET_PRODCUTS2;

				if (APIBase.EXEC_ON_MOBILE)
				{
					// 次に商品のリアルなデータを取得
					NetLog.Log.d("APIPlatformSaGetProducts.ProductNum:" + APIPlatformSaGetProducts.ProductNum);
					// The array is sized by ProductNum, so Products must hold at least that many
					// entries.
					string[] skus = new string[APIPlatformSaGetProducts.ProductNum];
					for (int i = 0; i < skus.Length; i++)
					{
						skus[i] = APIPlatformSaGetProducts.Products[i].ProductId;
						NetLog.Log.d("AppPurchase.APIEventHandler.APIPlatformSaGetProducts.Product = ", skus[i]);
					}
					NetLog.Log.d("AppPurchase.APIEventHandler.APIPlatformSaGetProducts.1");
					// The answer arrives through onQueryInventorySucceeded, or through
					// onPurchaseFailed if the query fails.
					GoogleIAB.queryInventory(skus);
					NetLog.Log.d("AppPurchase.APIEventHandler.APIPlatformSaGetProducts.2");
				}
				else	// PC 向けダミーデータ
				{
					// Placeholder items use the product id for name and description and get a
					// fixed price text. priceInt stays 0, and no level filtering or sorting is
					// done.
					List<ProductItem> imLines = new List<ProductItem>();
					for (int i = 0; i < APIPlatformSaGetProducts.ProductNum; i++)
					{
						APIPlatformSaGetProducts.Product pristineLine = APIPlatformSaGetProducts.Products[i];
						ProductItem imLine = new ProductItem();
						imLines.Add(imLine);
						imLine.id = pristineLine.ProductId;
						imLine.name = pristineLine.ProductId;
						imLine.description = pristineLine.ProductId;
						imLine.price = "￥実機以外では不明";
					}
					
					if (listener != null)
					{
						listener.OnProductList(imLines);
					}
				}
			}
			
			// The server check passed, so the store purchase starts using the product id that the
			// check API returned.
			if (iSender is APIPlatformSaCheckRacoin)
			{
				current = Status.STATUS_REQUEST_PRODUCTS;
				BuyRacoin(APIPlatformSaCheckRacoin.ProductId);
			}
			
			if (iSender is APIPlatformSaBuyRacoin)
			{
				NetLog.Log.d("AppPurchase.APIEventHandler.BoughtRacoin, yen = ", yen);
				// Kept so onConsumePurchaseSucceeded can delete this request's saved entry once
				// the consume finishes.
				saBuyRacoin = iSender as APIPlatformSaBuyRacoin;

				// 購入アイテムを消費
				GoogleIAB.consumeProduct(androidSKU);
			}
		}
	}
	
	/// <summary>
	/// ラーコイン購入キャンセル時に呼ばれるイベント
	/// </summary>
	public void onPurchaseFailed(string iReason)
	{
		// A null reason becomes empty, so the listener never receives null. This handler also
		// serves the billing-not-supported and inventory-failure events.
		if (iReason == null)
		{
			iReason = string.Empty;
		}

		NetLog.Log.d("AppPurchase.onPurchaseFailed.reason = ", iReason);
		FinishLastTransaction();
		
		if (listener != null)
		{
			listener.OnError(current, iReason, null);
		}
	}

	/// <summary>
	/// リストア完了時に呼ばれるイベント
	/// </summary>
	public void onRestoreTransactionsFinished()
	{
		NetLog.Log.d("AppPurchase.onRestoreTransactionsFinished");
	}

	#region Android
	/// <summary>
	/// Completes a GetProductList call that came in before billing was ready. The pending flag is
	/// not cleared here.
	/// </summary>
	private void onBillingSupported()
	{
		androidIABInitialized = true;
		if(androidPleaseCallGetProducts)
		{
			GetProductList();
		}
	}

	/// <summary>
	/// ストアの商品情報の取得に成功したら呼ばれる
	/// </summary>
	private void onQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		// Keeps only store SKUs that also appear in the server product list and pass that
		// product's level window. A server list with duplicate ids adds the item once per match.
		NetLog.Log.d("call onQueryInventorySucceeded");

		List<ProductItem> imLines = new List<ProductItem>();
		for(int i = 0; i < skus.Count; i++)
		{
			GoogleSkuInfo sku = skus[i];			
			NetLog.Log.d("ProductNum:" + APIPlatformSaGetProducts.Products.Length);
			NetLog.Log.d("SkuProductId:" + sku.productId);
			
			for(int j = 0; j < APIPlatformSaGetProducts.Products.Length; j++)
			{
				// SKU と ProductID が同じならその時点での API が返してきた商品。他は対象外
				if(sku.productId.CompareTo(APIPlatformSaGetProducts.Products[j].ProductId) == 0)
				{
					NetLog.Log.d("1 Add APIProductId:" + APIPlatformSaGetProducts.Products[j].ProductId);
					// Product 固有のレベルの範囲内かをチェック
					if(APIPlatformSaGetProducts.Products[j].MaxLevel == 0 ||
					   (APIPlatformSaGetProducts.Products[j].MaxLevel >= StatusAccessor.Status.MyStatus.Level &&
					 APIPlatformSaGetProducts.Products[j].MinLevel <= StatusAccessor.Status.MyStatus.Level))
					{
						NetLog.Log.d("2 Add APIProductId:" + APIPlatformSaGetProducts.Products[j].ProductId);
						ProductItem imLine = new ProductItem();
						imLines.Add(imLine);
						imLine.id = sku.productId;
						imLine.description = sku.description;
						imLine.price = sku.price;
						imLine.maxLevel = APIPlatformSaGetProducts.Products[j].MaxLevel;
						imLine.minLevel = APIPlatformSaGetProducts.Products[j].MinLevel;
						imLine.maxCount = APIPlatformSaGetProducts.Products[j].MaxCount;
						imLine.curCount = APIPlatformSaGetProducts.Products[j].CurCount;
						imLine.beginDate = APIPlatformSaGetProducts.Products[j].BeginDate;
						imLine.endDate = APIPlatformSaGetProducts.Products[j].EndDate;
						imLine.productName = APIPlatformSaGetProducts.Products[j].ProductName;
						imLine.orderNum = APIPlatformSaGetProducts.Products[j].OrderNum;
						
						// 数値以外除去する
						string r = string.Empty;
						// Keeps only the characters that parse as digits, so "￥1,200" gives "1200"
						// and then 1200. A price with no such digits leaves r empty, and int.Parse
						// throws.
						foreach(char ch in imLine.price)
						{
							uint n;
							if(uint.TryParse(ch.ToString(), out n))
							{
								r += n.ToString();
							}
						}
						
						imLine.priceInt = int.Parse(r);
						
						string title = sku.title;
						// Cuts the title at its last "(", so "Pack A (Game)" becomes "Pack A "
						// with the trailing space kept.
						int ss = title.LastIndexOf("(");
						if(ss > -1)
						{
							title = title.Substring(0, ss);
						}
						imLine.name = title;
						
						NetLog.Log.d("AppPurchase.onQueryInventorySucceeded, sku = ", imLine.id, ", name = ", imLine.name, ", price = ", imLine.price);
					}
				}
			}
		}
		
		// Sorts ascending by priceInt, and equal prices compare as 0.
		imLines.Sort((x, y) =>
		{
			if (x.priceInt == y.priceInt)
			{
				return 0;
			}
			return x.priceInt >= y.priceInt ? 1 : -1;
		});
		
		CallOnProduct(imLines);
	}
	
	/// <summary>
	/// androidIAB 処理が成功し、PlayStore が認知するレシートを発行したことを受け取る
	/// </summary>
	/// <param name="purchaseData"></param>
	/// <param name="signature"></param>
	private void onPurchaseComplete(string purchaseData, string signature)
	{
		NetLog.Log.d("AppPurchase.onPurchaseComplete, data = ", purchaseData, ", sig = ", signature);

		// Queues the pair for CallBuyRacoinApiAndroid. The flag makes a later purchaseFailed event
		// still send this purchase to the server.
		androidPurchaseData.Add(purchaseData);
		androidSignature.Add(signature);
		androidPurchaseCompleted = true;
	}
	
	/// <summary>
	/// 購入に成功したことを受け取る
	/// </summary>
	/// <param name="purchase"></param>
	private void onPurchaseSucceeded(GooglePurchase purchase)
	{
		NetLog.Log.d("AppPurchase.onPurchaseSucceeded, purchase = ", purchase, ", androidSKU = ", androidSKU);

		// API を叩く処理
		CallBuyRacoinApiAndroid(true);
	}
	
	private void onConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		NetLog.Log.d("AppPurchase.onConsumePurchaseSucceeded, purchase = ", purchase);
		// Reports payment with the store order id, then deletes the saved entry for the buy API
		// that succeeded last.
		CallOnPaid(purchase.orderId);
		DeleteReceipt(saBuyRacoin);
	}
	
	private void onConsumePurchaseFailed(string iReason)
	{
		NetLog.Log.d("AppPurchase.onConsumePurchaseFailed, iReason = ", iReason);
		// Puts a fixed Japanese message before the store reason, saying the coin purchase itself
		// succeeded. The listener receives no API object.
		iReason = "Google Play との通信に失敗しました（ラーコインの購入は成功しています）\n\n" + iReason;
		if (listener != null)
		{
			listener.OnError(current, iReason, null);
		}
	}
	
	/// <summary>
	/// androidIAB 処理が失敗したことを受け取る
	/// 
	/// 多分購入をキャンセルしたら反応するかも
	/// </summary>
	/// <param name="iReason"></param>
	/// <param name="iResponse"></param>
	public void onAndroidPurchaseFailed(string iReason, int iResponse)
	{
		NetLog.Log.d("AppPurchase.onAndroidPurchaseFailed, iReason = ", iReason);
		// 購入が終わった時点なのに何らかのエラーなら
		// サーバーに記録
		if(androidPurchaseCompleted)
		{
			androidPurchaseCompleted = false;
			CallBuyRacoinApiAndroid(true);
		}
		// すでにお前が持っているアイテムだっていうアレなら
		// 保存せずにサーバーに記録
		else if(iReason.IndexOf("response: 7") > -1)
		{
			CallBuyRacoinApiAndroid(false);
		}
		else
		{
			onPurchaseFailed(iReason);
		}
	}
	
	/// <summary>
	/// ラーコイン購入 API 叩く処理
	/// </summary>
	/// <param name="iNeedSave">リクエストをプレファレンスに保存するか</param>
	private void CallBuyRacoinApiAndroid(bool iNeedSave)
	{
		NetLog.Log.d("AppPurchase.CallBuyRacoinApiAndroid.iNeedSave = ", iNeedSave);

		// With either queue empty there is nothing to send, so the item is only consumed and no
		// server call is made.
		if (androidPurchaseData.Count < 1 || androidSignature.Count < 1)
		{
			NetLog.Log.d("AppPurchase.CallBuyRacoinApiAndroid.PurchaseData.NO_EXISTS!");
			GoogleIAB.consumeProduct(androidSKU);
			return;
		}
		
		// Takes the oldest pair, keeping the order in which purchases were queued.
		string purchaseData = androidPurchaseData[0];
		string sig = androidSignature[0];
		androidPurchaseData.RemoveAt(0);
		androidSignature.RemoveAt(0);
		
		NetLog.Log.d("AppPurchase.CallBuyRacoinApiAndroid.PurchaseData = ", purchaseData, ", Signature = ", sig);
		
		androidLastPurchaseData = purchaseData;
		androidLastSignature = sig;
		
		// When saving is requested, the entry is keyed by the nonce from the returned API, which
		// DeleteReceipt later matches against iSender.Nonce.
		APIPlatformSaBuyRacoin api = APIPlatformSaAndroidBuyRacoin.Exec(this, androidTId, purchaseData, sig);
		if (iNeedSave)
		{
			// nonce を保存
			SaveBuyRequest(api.CreateNonce(), androidSKU,
												androidTId,
												purchaseData,
												sig);
		}
	}
	#endregion

	/// <summary>
	/// 購入可能商品を全て返す
	/// </summary>
	/// <param name="iProducts"></param>
	private void CallOnProduct(List<ProductItem> iProducts)
	{
		NetLog.Log.d("AppPurchase.CallOnProduct.products = ", iProducts);
		if (listener != null)
		{
			listener.OnProductList(iProducts);
		}
	}

	/// <summary>
	/// 購入 API が返ってきたので課金成功を送る
	/// </summary>
	private void CallOnPaid(string iOpt = "")
	{
		// Reports the user's currency total from the buy API together with the static yen amount.
		NetLog.Log.d("AppPurchase.CallOnPaid");
		FinishLastTransaction();
		if (listener != null)
		{
			listener.OnPaid(APIPlatformSaBuyRacoin.UserRacoin, yen, iOpt);
		}
	}
	#endregion

	/// <summary>
	/// 商品リストを取得する
	/// </summary>
	public void GetProductList()
	{
		NetLog.Log.d("AppPurchase.GetProductList.");

		// The status is set even when the server call is deferred until billing is supported.
		current = Status.STATUS_GET_PRODUCTS;
		if(androidIABInitialized)
		{
			APIPlatformSaAndroidGetProducts.Exec(this);
		}
		else
		{
			androidPleaseCallGetProducts = true;
		}
	}

	/// <summary>
	/// ラーコイン購入は商品の SKU を文字列で持つ。前段階としてラーコインパターンを取得する。
	/// </summary>
	/// <param name="iProductId"></param>
	public void CheckRacoin(string iProductId)
	{
		NetLog.Log.d("AppPurchase.CheckRacoin.product = ", iProductId);

		// Takes the pattern id from the last matching product, or 0 if none matches, so the
		// product list must be loaded first.
		int racoinPatternId = 0;
		current = Status.STATUS_CHECK_RACOIN;
		
		for (int i = 0; i < APIPlatformSaGetProducts.Products.Length; i++)
		{
			if (iProductId == APIPlatformSaGetProducts.Products[i].ProductId)
			{
				racoinPatternId = APIPlatformSaGetProducts.Products[i].PatternId;
			}
		}
		APIPlatformSaAndroidCheckRacoin.Exec(this, iProductId, racoinPatternId);
	}
	
	/// <summary>
	/// 引数に指定した SKU の商品を購入する処理
	/// </summary>
	/// <param name="iReceiptOrSKU"></param>
	/// <param name="iTid"></param>
	public void BuyRacoin(string iReceiptOrSKU, long iTid = 0)
	{
		NetLog.Log.d("AppPurchase.BuyRacoin.receiptOrSKU = ", iReceiptOrSKU, ", Tid = ", iTid);
		
		// 処理中
		current = Status.STATUS_BUY_RACOIN;
		
		// まだサーバーに登録してないレシートたちだったら・・・
		bool ok = true;

		// Skips the store purchase when a saved request already holds this SKU or receipt; in that
		// case the listener is not notified either.
		foreach (KeyValuePair<string, string> pair in receipts)
		{
			if (pair.Value == iReceiptOrSKU)
			{
				// 登録済みと判明！
				ok = false;
				break;
			}
		}

		// 渡されたトランザクションが省略されてたら・・・
		long tId = APIPlatformSaCheckRacoin.TransactionId;
		if (iTid != 0)
		{
			tId = iTid;
		}

		// 渡されたトランザクションが微妙だったら・・・
		if (tId == 0)
		{
			string atId = PlayerPrefs.GetString(TRANSACTION_ID);
			Int64.TryParse(atId, out tId);
		}
		
		// レシートを保持している時にお願いすると二重課金が発生するかも
		// その処置
		if (ok)
		{
			NetLog.Log.d("AppPurchase.BuyRacoin.ok.Call");
			NetLog.Log.d("AppPurchase.BuyRacoin.ok.Call.Android");
			// Stored statically so the purchase callbacks and the server call can use them. The
			// store result arrives only through events.
			androidSKU = iReceiptOrSKU;
			androidTId = tId;
			androidPurchaseCompleted = false;
			GoogleIAB.purchaseProduct(iReceiptOrSKU);
		}
	}

	/// <summary>
	/// APIPlatformSaBuyRacoin 投げる前にプレファレンスに保存しておく処理
	/// </summary>
	/// <param name="iKey"></param>
	/// <param name="iReceiptOrSKU"></param>
	/// <param name="iTid"></param>
	/// <param name="iData"></param>
	/// <param name="iSignature"></param>
	private static void SaveBuyRequest(string iKey, string iReceiptOrSKU, long iTid = 0, string iData = null, string iSignature = null)
	{
		NetLog.Log.d("call AppPurchase.SaveBuyRequest");

		// Adding a key that already exists throws. The saved line is "sku;tid", plus
		// ";data;signature" when both are present, so "racoin10" with tid 42 gives "racoin10;42".
		// Lines are joined with commas.
		receipts.Add(iKey, iReceiptOrSKU);
		string saveReceipt = PlayerPrefs.GetString(PREF_RECEIPT);
		string recepitLine = iReceiptOrSKU + sep + iTid;
		if (!string.IsNullOrEmpty(iData) && !string.IsNullOrEmpty(iSignature))
		{
			recepitLine += sep + iData + sep + iSignature;
		}
		if (saveReceipt == null || saveReceipt.Length < 1)
		{
			saveReceipt = recepitLine;
		}
		else
		{
			saveReceipt += "," + recepitLine;
		}
		
		PlayerPrefs.SetString(PREF_RECEIPT, saveReceipt);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// キャッシュしているレシートがあるかしら？
	/// </summary>
	/// <returns></returns>
	public static bool CheckReceipts()
	{
		// Returns true when either saved receipts or waiting transactions are present.
		bool result = true;
		string txt = PlayerPrefs.GetString(PREF_RECEIPT);

		if (txt == null || txt.Length < 1)
		{
			// API 叩いちゃって OK
			result = false;
		}
		else
		{
			NetLog.Log.d("AppPurchase.CheckReceipts.Receipt.Stocked, receipts = ", txt);
		}
		
		if (!result)
		{
			result = CheckWaitingTransactions();
		}
		
		return result;
	}
	
	/// <summary>
	/// キャッシュを全部叩く
	/// </summary>
	public void BuyRacoinAll()
	{
		if (! CheckReceipts())
		{
			return;
		}
		// Clears the saved text and the map before resending, so BuyRacoin's duplicate check
		// passes and each resend can be saved again.
		string receiptOrSKU = PlayerPrefs.GetString(PREF_RECEIPT);
		PlayerPrefs.SetString(PREF_RECEIPT, string.Empty);
		PlayerPrefs.Save();
		receipts.Clear();
		NetLog.Log.d("AppPurchase.BuyRacoinAll.ReceiptOrSKU = ", receiptOrSKU);
		string[] rs = receiptOrSKU.Split(listSep);
		foreach (string r in rs)
		{
			NetLog.Log.d("AppPurchase.BuyRacoinAll.ReceiptOrSKU = ", r);
			string[] row = r.Split(sep);
			// An entry with no separator is treated as a SKU with transaction id "0".
			if (row.Length < 2)
			{
				row = new[]{r, "0"};
			}
			
			long tid = 0;
			Int64.TryParse(row[1], out tid);
			
			// 課金数コールバックに使用するので先にスタック
			if(row.Length > 3)
			{
				androidPurchaseData.Add(row[2]);
				androidSignature.Add(row[3]);
			}

			// リクエスト
			BuyRacoin(row[0], tid);
		}
	}
	
	/// <summary>
	/// 購入開始
	/// </summary>
	/// <param name="iProductId"></param>
	/// <param name="iYen"></param>
	public void StartBuy(string iProductId, int iYen = 0)
	{
		if (iYen != 0)
		{
			yen = iYen;
		}

		// バイ！
		androidPurchaseCompleted = false;
		CheckRacoin(iProductId);
	}
	#region waiting_trnsactions
	/// <summary>
	/// Tid に紐づいたレシートを削除
	/// </summary>
	/// <param name="iReceipt"></param>
	private void RemoveWaitingTransactionsByReceipt(string iReceipt)
	{
		// Finds the first waiting entry with four or more fields whose third field equals the
		// receipt, and removes the entries that share its first field.
		NetLog.Log.d("AppPurchase.RemoveWaitingTransactionsByReceipt.iReceipt = ", iReceipt);
		string trans = PlayerPrefs.GetString(WAITING_TRANSACTIONS);
		string rtid = null;
		if (trans != null)
		{
			string[] lines = trans.Split(listSep);
			foreach (string line in lines)
			{
				string[] row = line.Split(sep);
				if (row.Length > 3)
				{
					if (row[2] == iReceipt)
					{
						rtid = row[0];
						break;
					}
				}
			}
			
			if (rtid != null)
			{
				RemoveWaitingTransactions(rtid);
			}
		}
	}
	
	/// <summary>
	/// トランザクション削除
	/// </summary>
	/// <param name="iTId"></param>
	private void RemoveWaitingTransactions(string iTId)
	{
		// Keeps only entries with four or more fields whose first field differs, and rewrites just
		// those four fields. Shorter entries are dropped.
		NetLog.Log.d("AppPurchase.RemoveWaitingTransactions.iTId = ", iTId);
		string trans = PlayerPrefs.GetString(WAITING_TRANSACTIONS);
		NetLog.Log.d("AppPurchase.RemoveWaitingTransactions.Before = ", trans);
		if (trans != null)
		{
			string[] lines = trans.Split(listSep);
			StringBuilder stb = new StringBuilder();
			foreach (string line in lines)
			{
				string[] row = line.Split(sep);
				if (row.Length > 3 && row[0] != iTId)
				{
					stb.Append(",");
					stb.Append(row[0]);
					stb.Append(sep);
					stb.Append(row[1]);
					stb.Append(sep);
					stb.Append(row[2]);
					stb.Append(sep);
					stb.Append(row[3]);
				}
				else
				{
					NetLog.Log.d("AppPurchase.RemoveWaitingTransactions.remove = ", iTId);
				}
			}
			
			trans = stb.ToString();
			
			if (trans == null)
			{
				trans = string.Empty;
			}
			if (trans.StartsWith(","))
			{
				trans = trans.Substring(1);
			}
			NetLog.Log.d("AppPurchase.RemoveWaitingTransactions.After = ", trans);
			PlayerPrefs.SetString(WAITING_TRANSACTIONS, trans);
			PlayerPrefs.Save();
		}
	}
	
	/// <summary>
	/// For each waiting entry with four or more fields, calls BuyRacoin with the third field as the
	/// SKU or receipt and the fourth field as the transaction id.
	/// </summary>
	private void BuyRacoinWithWaitingTranctions()
	{
		NetLog.Log.d("AppPurchase.BuyRacoinWithWaitingTranctions");
		string trans = PlayerPrefs.GetString(WAITING_TRANSACTIONS);
		if (trans != null)
		{
			string[] lines = trans.Split(listSep);
			foreach (string line in lines)
			{
				string[] row = line.Split(sep);
				if (row.Length > 3)
				{
					long tid = 0;
					Int64.TryParse(row[3], out tid);
					// 多重処理防止をしたくないので、二重処理しても問題ない TID で購入処理
					BuyRacoin(row[2], tid);
				}
			}
		}
	}
	
	/// <summary>
	/// トランザクションに記録があるかをチェック
	/// </summary>
	private static bool CheckWaitingTransactions()
	{
		// An empty or missing WAITING_TRANSACTIONS value counts as none.
		return ! string.IsNullOrEmpty(PlayerPrefs.GetString(WAITING_TRANSACTIONS));
	}
	#endregion

	/// <summary>
	/// イベントのハンドラの登録を行う（手動追加）
	/// </summary>
	public void InitEvent()
	{
		// Subscribes the same nine handlers as the constructor. ClearEvent removes seven of them.
		GoogleIABManager.billingSupportedEvent += onBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += onPurchaseFailed;
		GoogleIABManager.queryInventorySucceededEvent += onQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += onPurchaseFailed;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += onPurchaseComplete;
		GoogleIABManager.purchaseSucceededEvent += onPurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += onAndroidPurchaseFailed;
		GoogleIABManager.consumePurchaseSucceededEvent += onConsumePurchaseSucceeded;
		GoogleIABManager.consumePurchaseFailedEvent += onConsumePurchaseFailed;
	}

	/// <summary>
	/// ストアから返ってくるアイテム
	/// </summary>
	public class ProductItem
	{
		public string id;
		public string name;
		public string description;
		public string price;
		public int priceInt; // ソート用の数値
		public int minLevel;
		public int maxLevel;
		/// <summary>
		/// Copied unchanged from the matching server product.
		/// </summary>
		public long beginDate;
		public long endDate;
		public int curCount;
		public int maxCount;
		public string productName;
		public int orderNum;
	}
	
	/// <summary>
	/// 購入状況
	/// </summary>
	public enum Status
	{
		/// <summary>
		/// 何にもしていない
		/// </summary>
		STATUS_NONE = 0,

		/// <summary>
		/// 商品リスト取得中
		/// </summary>
		STATUS_GET_PRODUCTS,

		/// <summary>
		/// 商品リスト取得中2
		/// </summary>
		STATUS_GET_PRODCUTS2,

		/// <summary>
		/// ラーコインパターン確認中
		/// </summary>
		STATUS_CHECK_RACOIN,

		/// <summary>
		/// 商品リスト受信
		/// </summary>
		STATUS_REQUEST_PRODUCTS,
		
		/// <summary>
		/// 購入開始
		/// </summary>
		STATUS_PURCHACE_START,
		
		/// <summary>
		/// 購入中
		/// </summary>
		STATUS_BUY_RACOIN,

		/// <summary>
		/// エラー発生
		/// </summary>
		STATUS_ERROR_RACOIN,
	}

	/// <summary>
	/// 購入処理のリスナインターフェース
	/// </summary>
	public interface PurchaseEventListener
	{
		/// <summary>
		/// 商品リスト受信
		/// </summary>
		/// <param name="iProducts"></param>
		void OnProductList(List<ProductItem> iProducts);
		
		/// <summary>
		/// エラー受信
		/// </summary>
		/// <param name="iStatus"></param>
		/// <param name="iReason"></param>
		/// <param name="iApi"></param>
		void OnError(Status iStatus, string iReason, APIBase iApi);
		
		/// <summary>
		/// 有料アイテムの購入に完全に成功
		/// </summary>
		/// <param name="iCurrentRacoin"></param>
		/// <param name="iYen"></param>
		/// <param name="iOpt"></param>
		void OnPaid(int iCurrentRacoin, int iYen, string iOpt);
	}
}
