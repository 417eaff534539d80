// Stands in for the native web view that the mobile builds lay over the UI (the news page of
// DialogLoginInformation). A desktop player has none: it logs what it is given and draws nothing.
using UnityEngine;

public class WebDialog
{
	/// <summary>
	/// ページからの通知
	/// </summary>
	public delegate void OnCallbackDelegate( string iMessage );

	private static string url_;

	/// <summary>
	/// Webビューを表示する
	/// </summary>
	/// <param name="iURL">表示するページ</param>
	/// <param name="iLeft">画面左端からの余白（ピクセル）</param>
	/// <param name="iTop">画面上端からの余白</param>
	/// <param name="iRight">画面右端からの余白</param>
	/// <param name="iBottom">画面下端からの余白</param>
	/// <param name="iCallback">ページからの通知</param>
	public static void Show( string iURL, int iLeft, int iTop, int iRight, int iBottom, OnCallbackDelegate iCallback )
	{
		NetLog.Log.d( "WebDialog.Show ", iURL, iLeft, iTop, iRight, iBottom );
		url_ = iURL;
	}

	/// <summary>
	/// Webビューを閉じる
	/// </summary>
	public static void Hide()
	{
		NetLog.Log.d( "WebDialog.Hide ", url_ );
		url_ = null;
	}

	/// <summary>
	/// ページを戻る
	/// Nothing here navigates away from the shown page, so there is no page to go back to.
	/// </summary>
	public static void Back()
	{
		NetLog.Log.d( "WebDialog.Back ", url_ );
	}
}
