/*
 * Shows one skill's name and description with either a base or a consumable marker. Consumable
 * skills also get a delete icon, unless the current dialog is named "DialogDelivery(Clone)".
 * PushDelete hides the current skill detail dialog and opens DialogDeleteSkill for the stored
 * skill.
 */
using UnityEngine;

public class SkillDetailUnit : MonoBehaviour
{

	public UILabel name;
	public UILabel description;
	public GameObject baseSkill;
	public GameObject consumeSkill;
	public GameObject deleteIcon;
	ItemLaborSkill skill;
	public void Initialize(ItemLaborSkill itemLaborSkill)
	{
		name.text = itemLaborSkill.ItemName;
		description.text = itemLaborSkill.Description;

		skill = itemLaborSkill;

		deleteIcon.SetActive(false);
		if (itemLaborSkill.IsConsumable)
		{
			baseSkill.SetActive(false);
			consumeSkill.SetActive(true);

			if(DialogManager.Instance.Current.name != "DialogDelivery(Clone)")
			{
				deleteIcon.SetActive(true);
			}
		}
		else
		{
			baseSkill.SetActive(true);
			consumeSkill.SetActive(false);
		}
	}

	public void PushDelete()
	{
		// Uses the skill stored by the last Initialize call, so Initialize must run first.
		DialogManager.Instance.Hide(DialogManager.Instance.Current.GetComponent<DialogSkillDetail>(), null);
		GameObject dialog = Instantiate(Resources.Load("DialogDeleteSkill")) as GameObject;
		dialog.GetComponent<DialogDeleteSkill>().Initialize(skill);
		DialogManager.Instance.Show(null, dialog, null, 0, true);
	}

}
