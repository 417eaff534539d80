/*
 * Shows the dialog for eating ramen without receiving anything: it loads the prefab, writes the
 * ramen name into the message and hands it to DialogManager, and OK closes it.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
/// <summary>
/// ダイアログ ラーメンを食べたら貰えなかった表示クラス
/// </summary>
public class DialogAte2 : MonoBehaviour
{
    public UILabel labelRamen;  //!< 食べたラーメンの名前表示label
    
    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <param name="ramenName">食べたラーメンの名前</param>
    /// <returns>生成したゲームオブジェクト</returns>
    public static GameObject Show(string ramenName)
    {
        GameObject dlg = Instantiate(Resources.Load("Dialogs/DialogAte2")) as GameObject;
        // A failed prefab load skips setup and returns null.
        if (dlg != null)
        {
            DialogAte2 obj = dlg.GetComponent<DialogAte2>();
            obj.labelRamen.text = ramenName + "\nを食べたよ！\n\nでも何ももらえなかったよ…";
            DialogManager.Instance.Show(null, dlg, null, 0, false);
        }
        return dlg;
    }

    /// <summary>
    /// OKボタンを押した時
    /// </summary>
    /// <param name="value">OnClickを設定する時に渡した値</param>
    public void OnPressButton(object value)
    {
        DialogManager.Instance.Hide(this, null);
    }
}
