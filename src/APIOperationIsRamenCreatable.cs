/*
 * Asks, with no parameters, whether soup and noodles exist. The user id and two flags are stored
 * in static properties, read in the order id, soup, noodles.
 */
using UnityEngine;

// =============================================
// スープと麺が作れるかどうか
// =============================================
public class APIOperationIsRamenCreatable : APIBase
{
	// =============================================

	public APIOperationIsRamenCreatable()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APIOperationIsRamenCreatable Exec(IAPIBaseEventHandler iHandler)
	{
		return Create<APIOperationIsRamenCreatable>(iHandler, CreateParams(new string[0]));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/is_ramen_creatable.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static string UserID 	{ get; private set; }
	public static bool SoupExists 	{ get; private set; }
	public static bool NoodleExists { get; private set; }
	
	protected override void process()
	{
		UserID = GetStrParam();
		// Soup is read before noodles. Swapping these two lines would silently swap the flags,
		// since both are bools.
		SoupExists = GetBoolParam();
		NoodleExists = GetBoolParam();
	}
}
