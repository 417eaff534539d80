/*
 * Confirms a purchase whose order and transaction ids were stored by APIPaymentCreateTransaction,
 * so that request has to be processed first. The response returns both ids and a counted list of
 * purchased item lines, each read as eight values into a Res. Unlike the operation classes,
 * results go into instance properties, so they are read from the object Exec returns.
 */
using UnityEngine;

// ==========================================
// アイテムの支払いを確定させる。
// ==========================================
public class APIPaymentCommitTransaction : APIBase
{
	// ==========================================

	public APIPaymentCommitTransaction()
	{
	}

	public static APIPaymentCommitTransaction Exec(IAPIBaseEventHandler iHandler)
	{
		// Both ids are read from APIPaymentCreateTransaction's static properties at call time.
		// After its ClearStatus, tran_id goes out as an empty string while order_id keeps the last
		// value.
		return Create<APIPaymentCommitTransaction>(iHandler, CreateParams(new string[]{ "order_id", APIPaymentCreateTransaction.OrderId
												  , "tran_id", APIPaymentCreateTransaction.TransactionId }));
	}

	// API応答パラメータ -- start

	/// <summary>
	/// 支払い確定した注文のOrderID
	/// </summary>
	public string OrderId { get; private set; }

	/// <summary>
	/// 支払い確定取引のTransactionID
	/// </summary>
	public string TranId { get; private set; }

	/// <summary>
	/// 購入アイテムのアイテム数
	/// </summary>
	public int ResSize { get; private set; }

	/// <summary>
	/// 購入アイテムの配列
	/// </summary>
	public Res[] Ress { get; private set; }

	public struct Res
	{
		/// <summary>
		/// アイテムラインの識別子
		/// </summary>
		public string ResStr;

		/// <summary>
		/// バリエーションID
		/// </summary>
		public string VariationId;

		/// <summary>
		/// アイテム種別ID
		/// </summary>
		public string TypeId;

		/// <summary>
		/// カテゴリID
		/// </summary>
		public string CategoryId;

		/// <summary>
		/// アイテムID
		/// </summary>
		public string ItemId;

		/// <summary>
		/// 個数
		/// </summary>
		public int Num;

		public bool OptFlg;

		public string OptString;

		/// <summary>
		/// 修行の購入
		/// </summary>
		public bool TrainingFlg;
	}

	// API応答パラメータ -- end

	/// <summary>
	/// 通信を行うURLを返す。
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/payment/commit_transaction.api");
	}

	protected override void process()
	{
		NetLog.Log.d(new object[]{ "CommitTransaction.process" });
		OrderId = GetStrParam();
		TranId = GetStrParam();
		ResSize = GetIntParam();
		// ResSize sizes Ress and bounds the loop; zero leaves an empty array.
		Ress = new Res[ResSize];
		
		for(int l_i=0; l_i<ResSize; l_i++)
		{
			Res l_newRes = new Res();
			// Each record takes eight values in this order: four strings, the count, a bool, a
			// string and a final bool.
			l_newRes.ResStr = GetStrParam();
			l_newRes.VariationId = GetStrParam();
			l_newRes.TypeId = GetStrParam();
			l_newRes.CategoryId = GetStrParam();
			l_newRes.Num = GetIntParam();
			l_newRes.OptFlg = GetBoolParam();
			l_newRes.OptString = GetStrParam();
			l_newRes.TrainingFlg = GetBoolParam();
			Ress[l_i] = l_newRes;
		}
	}
}
