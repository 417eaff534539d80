using UnityEngine;

/// <summary>
/// 通信エラー時のリトライダイアログクラス
/// It stays outside the DialogManager queue, which waits while it is shown. Which request failed is
/// kept by ServerConnector, and the retry button asks it to send that request again.
/// </summary>
public class RetryDialog : BaseDialog
{
	/// <summary>
	/// 自前ゲームオブジェクト
	/// </summary>
	private static GameObject sSelfGameObject;

	/// <summary>
	/// 表示中か
	/// </summary>
	public static bool Shown
	{
		get { return sSelfGameObject != null; }
	}

	public static GameObject GetSelf()
	{
		return sSelfGameObject;
	}

	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	/// <param name="iMessage">表示メッセージ</param>
	public static void Show( string iMessage )
	{
		// A failed load returns null and no dialog is shown.
		GameObject wDialog = Instantiater.Create( "RetryDialog" );
		if( wDialog != null )
		{
			sSelfGameObject = wDialog;

			// 説明文を入れる
			wDialog.transform.FindChild( "Message" ).gameObject.GetComponent<UILabel>().text = iMessage;

			// 表示中のダイアログよりも前に出す
			RetryDialog wRetry = wDialog.GetComponent<RetryDialog>();
			wRetry.isFront = true;
			wRetry.Show( DialogManager.Instance.gameObject );
		}
	}

	/// <summary>
	/// リトライボタン押下
	/// </summary>
	public void OnPressButton( object value )
	{
		// 閉じてから再送する
		sSelfGameObject = null;
		Destroy( gameObject );

		ServerConnector.Instance.Retry();
	}

	/// <summary>
	/// The back key retries as well; the dialog offers nothing else.
	/// </summary>
	public override void PressBack()
	{
		OnPressButton( null );
	}
}
