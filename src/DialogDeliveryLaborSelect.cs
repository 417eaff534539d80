/*
 * Provides the detail dialog for one delivery staff member, built on BasicItemUtils. The caller
 * sets itemLabor, calls Init, and then calls SkillSet once per skill. Each SkillSet call adds a
 * row under the skill grid and collects the skill for the detail view. PushDelivery records the
 * staff member's ids in DeliveryManager and opens the delivery editor scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class DialogDeliveryLaborSelect : BasicItemUtils
{
	/// <summary>
	/// Must be set before SkillSet, which reads its cSkillList and InstanceId.
	/// </summary>
	public ItemLabor itemLabor = null;

	public GameObject SkillPanel;

	public GameObject SkillUnit;

	public GameObject Star;

	public GameObject Attribute;

  public List<ItemLaborSkill> skillList = null;

  public SGButton detailButton;

	/// <summary>
	/// Stored in and read back from the label named "Ability" through Utils.
	/// </summary>
	public int Ability
	{
		set{ Utils.SetLabelInt("Ability", value); }
		get{ return Utils.GetLabelInt("Ability"); }
	}

	public int Motenashi
	{
		set{ Utils.SetLabelInt("Motenashi", value); }
		get{ return Utils.GetLabelInt("Motenashi"); }
	}

	/// <summary>
	/// Clears both values and the collected skills; the detail button stays off until SkillSet adds
	/// a row.
	/// </summary>
	public override void Init()
	{
		Ability = 0;
		Motenashi = 0;

		skillList = new List<ItemLaborSkill>();

    detailButton.isEnabled = false;
	}

	public void SkillSet(ItemLaborSkill item)
	{
		// Finds the staff member's own copy of the skill by id, which carries the consume type,
		// remaining uses and end time.
		ItemLabor.SkillItem skill = itemLabor.cSkillList.Find(skillItem => skillItem.SkillId == item.ItemId);

		// A timed skill (type 2) whose end time has already passed gets no row and does not enable
		// the detail button.
		if (skill != null
			&& skill.ConsumeType == 2
			&& skill.EndDate > 0
			&& skill.EndDate - APIBase.GetEpochMillsAdjustServer () < 0
			)
		{
			return;
		}

    detailButton.isEnabled = true;

		GameObject obj = (GameObject)GameObject.Instantiate (SkillUnit);

		obj.transform.parent = SkillPanel.transform;
		obj.transform.localScale = Vector3.one;
		obj.transform.localPosition = Vector3.zero;

		// Shows either the base icon or the consumable icon, never both.
		obj.transform.FindChild ("Name").GetComponent <UILabel> ().text = item.ItemName;

		obj.transform.FindChild ("BaseIcon").GetComponent <UISprite> ().gameObject.SetActive (!item.IsConsumable);
		obj.transform.FindChild ("ConsumeIcon").GetComponent <UISprite> ().gameObject.SetActive (item.IsConsumable);

		if (skill != null)
		{
			// Copies the instance ids onto the item, so the detail dialog can identify it.
			item.InstanceId = skill.InstanceId;
      item.laborInstanceId = itemLabor.InstanceId;

			if(skill.ConsumeType == 1)
			{
				UILabel label = obj.transform.FindChild ("Name").GetComponent <UILabel> ();
        string S = label.text;
        label.text = S + " [888888]残り" + skill.RemainCount + "回";
			}
			else if (skill.ConsumeType == 2 && skill.EndDate - APIBase.GetEpochMillsAdjustServer () > 0)
			{
				UILabel label = obj.transform.FindChild ("Name").GetComponent <UILabel> ();
				// The end time is in milliseconds, so the difference is divided by 1000; an end
				// 90,000 ms away shows 90 seconds.
				label.text = label.text + " [888888]残り" + SGUtils.getTimeStringBySeconds ((skill.EndDate - APIBase.GetEpochMillsAdjustServer ()) / 1000);
			}
		}

    skillList.Add(item);

		SkillPanel.GetComponent<UIGrid>().Reposition();
	}

	public void CloseClicked()
	{
		// Moves the dialog far off to the right before hiding it.
		transform.localPosition = new Vector3(10000, 0, 0);
		Hide (true);
	}

  public void PushDelivery()
  {
    // The ids go to DeliveryManager before the scene push, so the editor scene can read them.
    DeliveryManager.Instance.SelectedLaborId = itemLabor.ItemId;
    DeliveryManager.Instance.SelectedLaborInstanceId = itemLabor.InstanceId;
    Loader.Instance.PushScene("RamenEditorDemae", new RamenPacket(string.Empty));
    DialogManager.Instance.Hide(this);
  }

  public void PushDetail()
  {
    DialogSkillDetail.Show(skillList, "DialogSkillDetail");
  }
}
