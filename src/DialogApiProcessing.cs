using UnityEngine;

/// <summary>
/// ＡＰＩ処理中のモーダルダイアログクラス
/// </summary>
public class DialogApiProcessing : BaseDialog
{
	/// <summary>
	/// 表示用の固定メッセージ
	/// </summary>
	private const string DEFAULT_MESSAGE	= "確認中...";
	
    /// <summary>
    /// 自前ゲームオブジェクト
    /// </summary>
    private static GameObject sSelfGameObject;

    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <param name="iOnShown">ダイアログが表示した後のコールバック</param>
    /// <param name="iMessage">表示メッセージ</param>
    public static void Show( OnShownDialogDelegate iOnShown, string iMessage=DEFAULT_MESSAGE )
    {
        // Only one reference is kept, so any dialog still shown is closed before a new one is created.
        if( sSelfGameObject != null )
        {
            Hide();
        }
        sSelfGameObject = Instantiater.Create( "DialogApiProcessing" );
        var wDialog = sSelfGameObject.GetComponent<DialogApiProcessing>();
        wDialog.OnShownDialog = iOnShown;
        // The back button must not close the processing dialog while the call is still running.
        wDialog.pressBackFlag = false;

        // 説明文を入れる
		sSelfGameObject.transform.FindChild("Message").gameObject.GetComponent<UILabel>().text = iMessage;
		
        // 表示する
        DialogManager.Instance.Show( sSelfGameObject );
    }

    /// <summary>
    /// ダイアログを閉じる
    /// </summary>
    public static void Hide()
    {
        // ダイアログを非表示にする
        DialogManager.Instance.Hide( sSelfGameObject.GetComponent<DialogApiProcessing>(), null );

        // ゲームオブジェクトを破棄する
		GameObject.Destroy( sSelfGameObject );
		
		// 参照を切る
		sSelfGameObject	=	null;
    }
}
