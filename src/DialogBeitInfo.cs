/*
 * Labor info dialog built on BasicItemUtils. Init empties the skill list and disables the detail
 * button. Each SkillSet call adds one skill unit under SkillPanel, matching it against itemLabor's
 * skill instances for remaining uses or time, and enables the button. PushDetail passes the
 * collected skillList to DialogSkillDetail, and the close button closes with success true.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// アルバイト情報画面（ダイアログ）
/// </summary>
public class DialogBeitInfo : BasicItemUtils
{
    /// <summary>
    /// アイテムクラス
    /// </summary>
    public ItemLabor      itemLabor;

    /// <summary>
    /// スキルパネル
    /// </summary>
    public GameObject     SkillPanel;

    /// <summary>
    /// スキルのユニットのプレファブ
    /// </summary>
    public GameObject     SkillUnit;
	
    /// <summary>
    /// 星部（レア度）
    /// </summary>
    public GameObject     Star;

    /// <summary>
    /// 属性
    /// </summary>
    public GameObject     Attribute;

    /// <summary>
    /// 詳細ボタン
    /// </summary>
    public SGButton       detailButton;

    /// <summary>
    /// 能力値
    /// </summary>
    /// <value>The ability.</value>
    public int Ability
    {
        get { return this.Utils.GetLabelInt( "Ability" ); }
        set { this.Utils.SetLabelInt( "Ability", value ); }
    }
    /// <summary>
    /// もてなし
    /// </summary>
    /// <value>The motenashi.</value>
    public int Motenashi
    {
        get { return this.Utils.GetLabelInt( "Motenashi" ); }
        set { this.Utils.SetLabelInt( "Motenashi", value ); }
    }


    /// <summary>
    /// スキルの一覧
    /// </summary>
    public List<ItemLaborSkill>   skillList;

    /// <summary>
    /// Replaces the base Init without calling it, so labels are not reset and Initialized stays
    /// false. Every SetItem call therefore reruns this and empties skillList, so SetItem must come
    /// before the SkillSet calls.
    /// </summary>
    public override void Init()
    {
        skillList = new List<ItemLaborSkill>();
        Ability = 0;
        Motenashi = 0;

        detailButton.isEnabled = false;
    }

    /// <summary>
    /// スキルをセットアップする
    /// </summary>
    /// <param name="item">スキルのクラス</param>
    public void SkillSet(ItemLaborSkill item)
    {
        ItemLabor.SkillItem skillItem = null;
        if( itemLabor != null )
        {
            skillItem = itemLabor.cSkillList.Find( skill => skill.SkillId == item.ItemId );
        }
        // Time-limited skills (ConsumeType 2) whose EndDate has passed are skipped entirely; an
        // EndDate of 0 bypasses this check.
        if( skillItem != null && skillItem.ConsumeType == 2 )
        {
            if( skillItem.EndDate > 0 && skillItem.EndDate - APIBase.GetEpochMillsAdjustServer() < 0)
            {
                return;
            }
        }

        detailButton.isEnabled = true;

        GameObject go = Instantiate(SkillUnit) as GameObject;
        go.transform.parent = SkillPanel.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.FindChild("Name").GetComponent<UILabel>().text = item.ItemName;

        go.transform.FindChild("BaseIcon").GetComponent<UISprite>().gameObject.SetActive(!item.IsConsumable);
        go.transform.FindChild("ConsumeIcon").GetComponent<UISprite>().gameObject.SetActive(item.IsConsumable);

        // Only skills matched to an instance carry ids and remaining counts; the others are listed
        // by name alone.
        if( skillItem != null )
        {
            item.InstanceId = skillItem.InstanceId;
            // 外して付ける為に親IDも必要。
            item.laborInstanceId = itemLabor.InstanceId;
            
			if( skillItem.ConsumeType == 1 )
			{
				var label = go.transform.FindChild("Name").GetComponent<UILabel>();
				var text  = label.text;
            	// The [888888] tag is NGUI color markup for the appended remaining-use count.
            	label.text =  text + " [888888]残り" + skillItem.RemainCount +"回";
			}
			else if( skillItem.ConsumeType == 2 )
			{
                if (skillItem.EndDate - APIBase.GetEpochMillsAdjustServer() > 0)
                {
				    var label = go.transform.FindChild("Name").GetComponent<UILabel>();
				    // Remaining time is converted from milliseconds to seconds, so 90000 ms left
				    // becomes 90.
				    label.text =  label.text + " [888888]残り" + SGUtils.getTimeStringBySeconds( (skillItem.EndDate - APIBase.GetEpochMillsAdjustServer())/1000 );
                }
			}
        }

        skillList.Add(item);
        // Reposition lays out the new unit in the grid together with the earlier ones.
        SkillPanel.GetComponent<UIGrid>().Reposition();
    }

    /// <summary>
    /// とじるボタンを押したときの処理
    /// </summary>
    public void CloseClicked()
    {
        // The view is shifted 10000 units sideways before Hide(true) reports success.
        transform.localPosition = new Vector3(10000f, 0f, 0f);
        Hide( true );
    }

    /// <summary>
    /// 詳細ボタンを押したときの処理
    /// </summary>
    public void PushDetail()
    {
        DialogSkillDetail.Show(this.skillList, "DialogSkillDetail");
    }
}
