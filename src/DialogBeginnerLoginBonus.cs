/*
 * Shows the beginner login bonus track and, when closed, opens the next login bonus dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogBeginnerLoginBonus : BaseDialog
{
    public List<ItemGetPanel> itemGetPanel;
    public GameObject[] arrow;
    public UILabel timeLabel;
    public GameObject[] getObj;

    public void Initialize()
    {
        // index ends as the last position i+1 whose bonus was received, or 0 if none from position
        // 1 on were. With bonuses 0 to 2 received, it is 2.
        int index = 0;
        for (int i = 0; i < getObj.Length; i++)
        {
            getObj[i].SetActive(false);
        }
        for (int i = 0; i < arrow.Length; i++)
        {
            // Arrow i sits before bonus i+1, so the bonus list needs one more entry than there are
            // arrows.
            if (APISessionLoginBonus.BeginnerLoginBonuss[i + 1].IsReceived)
            {
                arrow[i].GetComponent<UISprite>().spriteName = "unei_ui_syo_arrow1";
                index = i + 1;
            }
            else
            {
                arrow[i].GetComponent<UISprite>().spriteName = "unei_ui_syo_arrow0";
            }
        }

        timeLabel.text = SGUtils.GetDateStrMonthDayHourMinutesByMills(APISessionLoginBonus.EndDateOfBeginner) + "まで";

        for (int i = 0; i < APISessionLoginBonus.BeginnerLoginBonuss.Length; i++)
        {
            var obj = APISessionLoginBonus.BeginnerLoginBonuss[i];
            // Received bonuses other than the current one get the extra flag, and the current one
            // is marked by its getObj.
            var second = i != index && obj.IsReceived;
            itemGetPanel[i].SetItemEx(obj.TypeId, obj.ItemId, obj.Num, false, false, second);
        }
        getObj[index].SetActive(true);
    }

    /// <summary>
    /// ダイアログを表示する
    /// </summary>
    /// <returns>生成したゲームオブジェクト</returns>
    public static GameObject Show()
    {
        GameObject dlg = Instantiate(Resources.Load("DialogBeginnerLoginBonus")) as GameObject;
        dlg.GetComponent<DialogBeginnerLoginBonus>().Initialize();
        DialogManager.Instance.Show(null, dlg);
        return dlg;
    }

    void OnPressClose()
    {
        DialogManager.Instance.Hide(this, null);
        // After closing, an event item id other than "0" opens the event bonus dialog; otherwise
        // the normal login bonus follows.
        if (APISessionLoginBonus.EventItemId != "0")
        {
            DialogEventBonus.Show();

        }
        else
        {
            DialogLoginBonus.Show();
        }
    }
}
