/*
 * Builds a dialog that lists skills. Show loads a prefab by name from Resources and fills it
 * through Initilalize. It then hands the dialog to DialogManager for display. Initilalize adds one
 * unit per skill under the grid and can also show an explanatory note taken from a delivery item.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Runtime.InteropServices;

public class DialogSkillDetail : BaseDialog {

    public GameObject skillUnitPrefab;
    public GameObject dragPanel;
    public GameObject content;
    public UILabel label;

	void Update () {
	}

    /// <summary>
    /// The deliveryItem parameter is optional and may be null; the note label is then left
    /// unchanged.
    /// </summary>
    public static GameObject Show(List<ItemLaborSkill> skillList, string dialogName, [Optional] APIDeliveryDeliveryList.DeliveryItem deliveryItem)
    {
        GameObject instanceObj = Instantiate(Resources.Load(dialogName)) as GameObject;
        DialogSkillDetail beaitDetailWindow = instanceObj.GetComponent<DialogSkillDetail>();
        // Content is filled before DialogManager shows the object, so the grid is already laid out
        // when it appears.
        beaitDetailWindow.Initilalize(skillList, deliveryItem);

        DialogManager.Instance.Show(null, instanceObj, null, 0, true);
        
        return instanceObj;
    }

    public void Initilalize(List<ItemLaborSkill> skillList, APIDeliveryDeliveryList.DeliveryItem deliveryItem)
    {
        for (int i = 0; i < skillList.Count; i++)
        {
            GameObject skillUnw = Instantiate(skillUnitPrefab) as GameObject;
            // Each unit is reparented and then reset to zero offset and unit scale, so the
            // parent's transform does not distort it.
            skillUnw.transform.SetParent(content.transform);
            skillUnw.transform.localPosition = Vector3.zero;
            skillUnw.transform.localScale = Vector3.one;

            skillUnw.GetComponent<SkillDetailUnit>().Initialize(skillList[i]);
        }
        // The grid is repositioned once, after all units exist; an empty list leaves an empty
        // grid.
        content.GetComponent<UIGrid>().Reposition();

        //解説文をセットする
        if (label != null && deliveryItem != null)
        {
            // The note arrives with HTML line breaks, which are swapped for newlines for the
            // label.
            label.text = deliveryItem.SkillAnnotation.Replace("<br />", "\n");
        }
    }

    //キャンセル
    /// <summary>
    /// Cancel
    /// </summary>
    public void PushCancel()
    {
        DialogManager.Instance.Hide(this, null);
    }
}
