/*
 * Builds the dialog shown when eating ramen earned an item. It loads the prefab, writes the ramen
 * name and item into it, hands it to DialogManager and then records the item in the player's
 * status. The OK button closes it through DialogManager.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
/// <summary>
/// ダイアログ ラーメンを食べたら具材を貰った表示クラス
/// </summary>
public class DialogAte : MonoBehaviour
{
    public UILabel        labelRamen;  //!< 食べたラーメンの名前表示label
    public ItemGetPanel   itemGetPanel;//!< 実績として獲得した具材アイテムの表示
    
    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <param name="ramenName">食べたラーメンの名前</param>
    /// <param name="item">実績として獲得アイテム</param>
    /// <returns>生成したゲームオブジェクト</returns>
    public static GameObject Show(string ramenName, APIOperationActionDirect.Item item)
    {
        GameObject dlg = Instantiate(Resources.Load("Dialogs/DialogAte")) as GameObject;
        // When the prefab fails to load, the as cast gives null. Nothing is shown, the status is
        // not updated and null is returned.
        if (dlg != null)
        {
            DialogAte obj = dlg.GetComponent<DialogAte>();
            obj.labelRamen.text = ramenName + "\nを食べたら具材をもらったよ！！";
            obj.itemGetPanel.SetItemEx(item.TypeId, item.ItemId, item.Num, item.IsNew, true);
            obj.itemGetPanel.transform.localPosition = new Vector3(0, -32, 0);
            DialogManager.Instance.Show(null, dlg, null, 0, false);
            //ステータスに反映
            StatusAccessor.Status.MyStatus.GotItem(item.TypeId, item.ItemId, item.Num, item.IsNew, true);
        }
        return dlg;
    }
    
    /// <summary>
    /// OKボタンを押した時
    /// </summary>
    /// <param name="value">OnClickを設定する時に渡した値</param>
    public void OnPressButton(object value)
    {
        // Closing goes through DialogManager rather than destroying the object directly.
        DialogManager.Instance.Hide(this, null);
    }
}
