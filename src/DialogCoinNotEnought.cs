/*
 * Shows the not-enough-coins prompt. Cancel closes it, and buy closes it and opens the coin
 * purchase scene.
 */
using UnityEngine;

/// <summary>
/// 課金ラーコインが足りない時のダイアログクラス
/// </summary>
public class DialogCoinNotEnought : BaseDialog
{
    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <returns>生成したゲームオブジェクト</returns>
    public static GameObject Show()
    {
        GameObject dlg = Instantiate(Resources.Load("DialogCoinNotEnought")) as GameObject;
        if (dlg != null)
        {
            DialogManager.Instance.Show(null, dlg);
        }
        return dlg;
    }

    /// <summary>
    /// キャンセルボタン押下
    /// </summary>
    public void OnCloseClick()
    {
        DialogManager.Instance.Hide(this, null);
    }

    /// <summary>
    /// 購入ボタン押下
    /// </summary>
    public void OnBuyClick()
    {
        DialogManager.Instance.Hide(this, null);
		// The scene is pushed after the dialog is closed, with an empty packet.
		Loader.Instance.PushScene("BuyRacoin", new RamenPacket(string.Empty));
    }
}
