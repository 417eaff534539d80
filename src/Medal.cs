/*
 * Shows one training-history medal. When both clear counts reach the top level, the medal is
 * replaced by a trophy texture. Otherwise it shows top and bottom sprites whose names carry the
 * two levels worked out by getMedalLevel. The three child objects are found once in Awake and
 * dropped by FinalizeMedal, so SetMedal must not run after FinalizeMedal.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Medal : MonoBehaviour {
    
    GameObject topMedal;
    GameObject bottomMedal;
    GameObject attachTrophy;
    
    void Awake () {
        topMedal = gameObject.transform.FindChild("TopMedal").gameObject;
        bottomMedal = gameObject.transform.FindChild("BottomMedal").gameObject;
        attachTrophy = gameObject.transform.FindChild("AttachTrophy").gameObject;
    }

    public void FinalizeMedal()
    {
        topMedal = null;
        bottomMedal = null;
        SGUtils.DestroyChildren(attachTrophy);
        attachTrophy = null;
    }

    public void SetActive(bool iActive)
    {
        gameObject.SetActive(iActive);
    }

    public void SetMedal(ItemTrainingHistory iItemTrainingHistory){
        // A count of -1 hides the whole medal.
        if (iItemTrainingHistory.PrefClearCount == -1 || iItemTrainingHistory.PrefCompClearCount == -1) {
            gameObject.SetActive(false);
            return;
        }

        int compMedalLevel = getMedalLevel(iItemTrainingHistory.PrefClearCount, iItemTrainingHistory.AreaCounts);
        int prefMedalLevel = getMedalLevel(iItemTrainingHistory.PrefCompClearCount, iItemTrainingHistory.AreaCounts);

        // Level AreaCounts.Count + 1 means the count passed every area, and the trophy is shown
        // only when both counts are there.
        if (compMedalLevel == iItemTrainingHistory.AreaCounts.Count + 1 && prefMedalLevel == iItemTrainingHistory.AreaCounts.Count + 1){
            topMedal.SetActive(false);
            bottomMedal.SetActive(false);
            attachTrophy.SetActive(true);
            SGUtils.DestoroyChildrenAndLoadTexture(attachTrophy, URLs.TrainingURL + "trophy/t_" + iItemTrainingHistory.SeqID + ".png", onLoadTrophy, true, false);
        } else {
            topMedal.SetActive(true);
            bottomMedal.SetActive(true);
            attachTrophy.SetActive(false);
            topMedal.GetComponent<UISprite>().spriteName = "unei_map_medal_up" + compMedalLevel;
            bottomMedal.GetComponent<UISprite>().spriteName = "unei_map_medal" + prefMedalLevel;
            topMedal.GetComponent<UISprite>().MakePixelPerfect();
            bottomMedal.GetComponent<UISprite>().MakePixelPerfect();
        }
    }

    void onLoadTrophy(bool iSuccess, UnityEngine.Object iObj) {
        if (iObj is GameObject) {
            GameObject o = iObj as GameObject;
            if (o != null)
            {
                UITexture uiTex = o.GetComponent<UITexture>();
                // Anchors the loaded trophy at its bottom edge, at its natural pixel size, on the
                // parent's origin.
                uiTex.pivot = UIWidget.Pivot.Bottom;
                uiTex.MakePixelPerfect();
                o.transform.localPosition = Vector3.zero;
            }
        }
    }

    /// <summary>
    /// Counts of 0 or 1 are returned as they are. Otherwise the area counts are summed in order
    /// until the clear count falls below the running total. For example, with areas 3, 4, 5 a count
    /// of 5 gives level 2, and 12 gives 4.
    /// </summary>
    int getMedalLevel(int iClearCount, List<int> iPrefectureCounts) {
        if (iClearCount <= 1) {
            return iClearCount;
        }

        int clearPrefectureCount = 0;
        for (int i = 0; i < iPrefectureCounts.Count; i++) {
            clearPrefectureCount += iPrefectureCounts[i];
            if (iClearCount < clearPrefectureCount) {
                return i + 1;
            }
        }
        return iPrefectureCounts.Count + 1;
    }
}
