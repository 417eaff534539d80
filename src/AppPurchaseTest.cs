using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Test screen with two buttons that fetch the product list or buy the test SKU, logging each
/// listener callback.
/// </summary>
public class AppPurchaseTest : MonoBehaviour, AppPurchase.PurchaseEventListener
{
	#region const
	
	/// <summary>
	/// 購入時=取得時に使用するテスト用 SKU
	/// </summary>
	private const string TEST_PRODUCTID = "racoin10";

	#endregion

	/// <summary>
	/// 購入クラス
	/// </summary>
	private AppPurchase purchase;
	
	/// <summary>
	/// AppPurchase.PurchaseEventListener.OnProductList
	/// 商品リスト受信
	/// </summary>
	/// <param name="iProducts">商品リスト</param>
	public void OnProductList(List<AppPurchase.ProductItem> iProducts)
	{
		foreach (AppPurchase.ProductItem item in iProducts)
		{
			NetLog.Log.d("id = " + item.id + ", price = " + item.price);
		}
	}
	
	/// <summary>
	/// AppPurchase.PurchaseEventListener.OnError
	/// エラー受信
	/// <param name="iStatus">購入処理状態</param>
	/// <param name="iReason">エラーの原因</param>
	/// <param name="iApi">リクエストしていた API</param>
	/// </summary>
	public void OnError(AppPurchase.Status iStatus, string iReason, APIBase iApi)
	{
		NetLog.Log.e("AppPurchase ERROR: ", iReason, ", Status = " + iStatus, " API = ", iApi);
	}
	
	/// <summary>
	/// AppPurchase.PurchaseEventListener.OnPaid
	/// 課金成功受信
	/// </summary>
	/// <param name="iCurrentRacoin">現時点での所持ラーコイン数</param>
	/// <param name="iYen">API をリクエストしたラーコインパターンの金額(円単位）</param>
	/// <param name="iOpt"></param>
	public void OnPaid(int iCurrentRacoin, int iYen, string iOpt)
	{
		NetLog.Log.d("OK. Paid !, current racoin = ", iCurrentRacoin);
	}

	#region MonoBehaviour event
	
	public void Start()
	{
		// Yen 0 leaves the shared amount unchanged; true picks PUBLIC_KEY_SG.
		purchase = new AppPurchase(this, 0, true);

		// ラーコイン数を取得・更新できるテスト
		ServerConnector.Instance.StartLogin(3);	// Android
	}
	
	/// <summary>
	/// テスト用ボタン生成
	/// </summary>
	/// <param name="iX"></param>
	/// <param name="iY"></param>
	/// <param name="iCaption"></param>
	/// <param name="iStyle"></param>
	private bool CreateButton(int iX, int iY, string iCaption, GUIStyle iStyle)
	{
		return (
			GUI.Button (
			new Rect(iX, iY, 240, 100),
			iCaption,
			iStyle
			));
	}
	
	private void OnGUI()
	{
		// A new style is built on every OnGUI call, which runs several times each frame.
		GUIStyle buttonStyle = new GUIStyle(GUI.skin.button);
		buttonStyle.fontSize = 20;
		
		// 商品リスト取得テストボタン
		if (CreateButton(0, 0, "GetProduct", buttonStyle))
		{
			// Before billing is ready this only sets a flag, and the list arrives once billing
			// reports support.
			purchase.GetProductList();
		}
		
		// ラーコイン購入テスト
		if (CreateButton(0, 100, "Start BuyRacoin", buttonStyle))
		{
			purchase.StartBuy(TEST_PRODUCTID);
		}
	}

	#endregion
}
