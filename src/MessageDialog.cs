using UnityEngine;

/// <summary>
/// メッセージとOKボタンだけのダイアログクラス
/// </summary>
public class MessageDialog : BaseDialog
{
	/// <summary>
	/// ダイアログを表示する
	/// </summary>
	/// <param name="iMessage">表示メッセージ</param>
	/// <param name="iOnHidden">閉じた時のコールバック</param>
	/// <param name="iIsFront">キューを待たずに前面に表示するか</param>
	/// <param name="iOnShown">表示し終わった時のコールバック</param>
	public static void ShowMessage( string iMessage, DialogManager.DialogManagerDelegate iOnHidden = null, bool iIsFront = false, BaseDialog.OnShownDialogDelegate iOnShown = null )
	{
		// A failed load returns null and no dialog is shown.
		GameObject wDialog = Instantiater.Create( "MessageDialog" );
		if( wDialog != null )
		{
			// 説明文を入れる
			wDialog.transform.FindChild( "Message" ).gameObject.GetComponent<UILabel>().text = iMessage;

			wDialog.GetComponent<BaseDialog>().OnShownDialog = iOnShown;

			// 表示する
			DialogManager.Instance.Show( null, wDialog, iOnHidden, 0, iIsFront );
		}
	}

	/// <summary>
	/// OKボタン押下
	/// </summary>
	public void OnPressButton( object value )
	{
		DialogManager.Instance.Hide( this, null );
	}
}
