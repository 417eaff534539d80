using UnityEngine;

/// <summary>
/// 続行できないエラーを知らせるダイアログクラス
/// Like RetryDialog it stays outside the DialogManager queue, which waits while it is shown. Closing
/// it returns to the title, except for an information that does not ask for it.
/// </summary>
public class FatalErrorDialog : BaseDialog
{
	/// <summary>
	/// 表示の種類
	/// </summary>
	public const int TYPE_ERROR = 0;	// エラー：タイトルへ戻る
	public const int TYPE_INFO  = 1;	// お知らせ
	public const int TYPE_VERUP = 2;	// バージョンアップ：ストアを開いてタイトルへ戻る

	/// <summary>
	/// 自前ゲームオブジェクト
	/// </summary>
	private static GameObject sSelfGameObject;

	private int  type_;
	private bool isBackTitle_;

	/// <summary>
	/// 表示中か
	/// </summary>
	public static bool Shown
	{
		get { return sSelfGameObject != null; }
	}

	/// <summary>
	/// エラーを表示する
	/// </summary>
	/// <param name="iMessage">表示メッセージ</param>
	/// <param name="iType">表示の種類</param>
	public static void Show( string iMessage, int iType = TYPE_ERROR )
	{
		Show( iMessage, iType, true );
	}

	/// <summary>
	/// お知らせを表示する
	/// </summary>
	/// <param name="iMessage">表示メッセージ</param>
	/// <param name="iIsBackTitle">閉じた後にタイトルへ戻るか</param>
	public static void ShowAsInfo( string iMessage, bool iIsBackTitle )
	{
		Show( iMessage, TYPE_INFO, iIsBackTitle );
	}

	/// <summary>
	/// バージョンアップを促す
	/// </summary>
	/// <param name="iMessage">表示メッセージ</param>
	public static void ShowAsVerup( string iMessage )
	{
		Show( iMessage, TYPE_VERUP, true );
	}

	private static void Show( string iMessage, int iType, bool iIsBackTitle )
	{
		NetLog.Log.d( "FatalErrorDialog.Show ", iType, iMessage );

		// A failed load returns null and no dialog is shown.
		GameObject wDialog = Instantiater.Create( "FatalErrorDialog" );
		if( wDialog != null )
		{
			sSelfGameObject = wDialog;

			// 説明文を入れる
			wDialog.transform.FindChild( "Message" ).gameObject.GetComponent<UILabel>().text = iMessage;

			FatalErrorDialog wFatal = wDialog.GetComponent<FatalErrorDialog>();
			wFatal.type_        = iType;
			wFatal.isBackTitle_ = iIsBackTitle;

			// 表示中のダイアログよりも前に出す
			wFatal.isFront = true;
			wFatal.Show( DialogManager.Instance.gameObject );
		}
	}

	/// <summary>
	/// OKボタン押下
	/// </summary>
	public void OnPressButton( object value )
	{
		sSelfGameObject = null;
		Destroy( gameObject );

		if( type_ == TYPE_VERUP )
		{
			OpenBrowser.Open( OpenBrowser.GetVerUpURL() );
		}

		if( isBackTitle_ )
		{
			// タイトルへ戻る
			Loader.Instance.PleaseClear = true;
			Loader.Instance.backTitle = true;
			ServerConnector.Instance.Clear();
		}
	}
}
