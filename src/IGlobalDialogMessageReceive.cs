using UnityEngine;

/// <summary>
/// GlobalDialogのボタンの結果を受け取れるインターフェース
/// </summary>
public interface IGlobalDialogMessageReceive
{
    /// <summary>
    /// GlobalDialogの個別ダイアログのボタンで押されたボタンの結果
    /// </summary>
    /// <param name="senderObject">送信元</param>
    /// <param name="type">ボタン結果</param>
    void GlobalDialogButtonClicked(GameObject senderObject, GlobalDialogButton.ButtonType type);
}
