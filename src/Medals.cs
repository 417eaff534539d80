/*
 * Lays out medals for the training history list, taken from the friend status on the FriendMain
 * scene and from the player's own status elsewhere. Medal objects are created on demand from the
 * ViewMedal resource, reused across calls, and hidden when not needed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Medals : MonoBehaviour
{   
    private float MEDAL_OFFSET_X = 80;
    private float MEDAL_OFFSET_Y = 120;
    private int MEDAL_X_COUNT = 8;

    /// <summary>
    /// メダルの生成
    /// </summary>
    public GameObject attachMedal;
    public List<Medal> medals = new List<Medal>();
    
    public void SetActive(bool iActive)
    {
        gameObject.SetActive(iActive);
    }

    /// <summary>
    /// アコーディオンでメダルを取得完了時に呼ばれるメソッド
    /// </summary>
    /// <param name="iIsShowAll">全てのメダルを表示するか否か</param>
    public void ShowMedals(bool iIsShowAll = false)
    {
        NetLog.Log.d("******* Medal.ShowMedals", medals, attachMedal);
        
        List<ItemTrainingHistory> histories = null;
        if(Loader.Instance.CurrentScene.name == "FriendMain")
            histories = StatusAccessor.Status.FriendStatus.TrainingHistoryList;
        else
            histories = StatusAccessor.Status.TrainingStatus.Histories;

        // Unless iIsShowAll is set, only histories[0] is shown. Empty histories show nothing and
        // hide every medal.
        int showCount = histories.Count;
        if (!iIsShowAll && 0 < showCount)
        {
            showCount = 1;
        }
        int historyNo = histories.Count - 1;
        for (int i = 0; i < showCount; i++)
        {
            ItemTrainingHistory itemTrainingHistory = null;
            if (!iIsShowAll)
            {
                itemTrainingHistory = histories[0];
            }
            else
            {
                // Show-all walks the histories from the last entry back to the first.
                itemTrainingHistory = histories[historyNo--];
            }

            Medal medal;
            if (medals.Count > i)
            {
                medal = medals[i];
                // A destroyed or missing slot is recreated in the same position.
                if(medal == null){
                    medal = createMedal(i);
                    medals[i] = medal;
                }
            } else
            {
                medal = createMedal(i);
                medals.Add(medal);
            }
            medal.SetActive(true);
            medal.SetMedal(itemTrainingHistory);
        }

        for (int i = showCount; i < medals.Count; i++)
        {
            medals[i].SetActive(false);
        }
    }

    Medal createMedal(int iPosIndex)
    {
        //Medalクラスを持つGameObjectを生成、attachMedal下に追加する
        GameObject m = UnityEngine.Object.Instantiate(Resources.Load("ViewMedal")) as GameObject;
        Medal medal = m.GetComponent<Medal>();
        medal.transform.parent = attachMedal.transform;
        medal.transform.localScale = Vector3.one;

        // Grid of 8 per row, 80 units apart across and 120 down; for example index 10 sits at
        // (160, -120).
        float x = (iPosIndex % MEDAL_X_COUNT) * MEDAL_OFFSET_X;
        float y = -(iPosIndex / MEDAL_X_COUNT) * MEDAL_OFFSET_Y;
        medal.transform.localPosition = new Vector3(x, y, 0);

        return medal;
    }
}
