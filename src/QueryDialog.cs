using UnityEngine;

/// <summary>
/// はい／いいえを問うダイアログクラス
/// </summary>
public class QueryDialog : BaseDialog
{
	/// <summary>
	/// 閉じた時のコールバック
	/// </summary>
	/// <param name="iPositive">「はい」ならtrue</param>
	public delegate void OnCloseDelegate( bool iPositive );

	/// <summary>
	/// 自前ゲームオブジェクト（最後に表示したもの）
	/// </summary>
	private static GameObject sSelfGameObject;

	private OnCloseDelegate onClose_;

	public static GameObject GetSelf()
	{
		return sSelfGameObject;
	}

	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	/// <param name="iMessage">表示メッセージ</param>
	/// <param name="iOnClose">閉じた時のコールバック</param>
	/// <param name="iIsFront">キューを待たずに前面に表示するか</param>
	public static void Show( string iMessage, OnCloseDelegate iOnClose, bool iIsFront = false )
	{
		// A failed load returns null and no dialog is shown.
		GameObject wDialog = Instantiater.Create( "QueryDialog" );
		if( wDialog != null )
		{
			sSelfGameObject = wDialog;
			wDialog.GetComponent<QueryDialog>().onClose_ = iOnClose;

			// 説明文を入れる
			wDialog.transform.FindChild( "Message" ).gameObject.GetComponent<UILabel>().text = iMessage;

			// 表示する
			DialogManager.Instance.Show( null, wDialog, null, 0, iIsFront );
		}
	}

	/// <summary>
	/// はいボタン押下
	/// </summary>
	public void OnPressYes()
	{
		Close( true );
	}

	/// <summary>
	/// いいえボタン押下
	/// </summary>
	public void OnPressNo()
	{
		Close( false );
	}

	/// <summary>
	/// The back key answers no.
	/// </summary>
	public override void PressBack()
	{
		Close( false );
	}

	/// <summary>
	/// The dialog is closed before the callback runs, so a dialog the callback opens is not queued
	/// behind this one.
	/// </summary>
	private void Close( bool iPositive )
	{
		if( sSelfGameObject == gameObject )
		{
			sSelfGameObject = null;
		}
		DialogManager.Instance.Hide( this, null );

		if( onClose_ != null )
		{
			onClose_( iPositive );
		}
	}
}
