/*
 * Builds the confirmation dialog for a training run. Show instantiates the prefab and either shows
 * the gold needed or, when LaborTraining.mInstance.mNeedKinka exceeds the player's gold, shows a
 * shortage text and disables the decide button. It then lays out an icon for the base entry and
 * one for each selected material. OnDecide collects the selected instance ids, hides the dialog,
 * and calls APILaborTrainingLabor.Exec with the base instance id and that array.
 */
using UnityEngine;

public class DialogLaborTrainingConfirm : MonoBehaviour
{
	public GameObject mLaborIconPrefab;
	public UILabel mKinkaLabel;
	public GameObject mDecideButton;


	public static GameObject Show()
	{
		GameObject dialog = Instantiate (Resources.Load ("DialogLaborTrainingConfirm")) as GameObject;

		
		// When gold is short, the only change is a disabled button; the dialog still opens so the
		// selection can be reviewed.
		if (LaborTraining.mInstance.mNeedKinka > StatusAccessor.Status.MyStatus.Gold) {
			dialog.GetComponent<DialogLaborTrainingConfirm>().mKinkaLabel.text = "キンカが足りません";
			dialog.GetComponent<DialogLaborTrainingConfirm>().mDecideButton.GetComponent<SGButton>().isEnabled=false;
		}else{
			dialog.GetComponent<DialogLaborTrainingConfirm>().mKinkaLabel.text = "必要キンカ: " + LaborTraining.mInstance.mNeedKinka;
			
		}


		GameObject iconBase = Instantiate (dialog.GetComponent<DialogLaborTrainingConfirm>().mLaborIconPrefab) as GameObject;
		iconBase.transform.parent = dialog.transform;
		iconBase.transform.localPosition = new Vector3(-230f,+325,0);
		iconBase.GetComponent<LaborIcon>().Initialize(LaborTraining.mInstance.mBaseItemLabor,true);

		for (int i=0; i< LaborTraining.mInstance.mSelectItemLaborList.Count; i++)
		{
			GameObject icon = Instantiate (dialog.GetComponent<DialogLaborTrainingConfirm>().mLaborIconPrefab) as GameObject;
			icon.name = "LaborIcon" + (i+1);
			icon.transform.parent = dialog.transform;
			// Materials sit in rows of four, 150 apart starting at x = -225, on rows at y 150, 0
			// and -150. For example, i = 5 lands at (-75, 0). From i = 12 onward, no position is
			// assigned.
			if (i < 4) {
				icon.transform.localPosition = new Vector3(-225+150*i, +150, 0);
			} else if (i < 8) {
				icon.transform.localPosition = new Vector3(-225+150*(i-4),   0, 0);
			} else if (i < 12) {
				icon.transform.localPosition = new Vector3(-225+150*(i-8), -150, 0);
			}
			icon.GetComponent<LaborIcon>().Initialize(LaborTraining.mInstance.mSelectItemLaborList[i],true);
		}
		
		DialogManager.Instance.Show(null, dialog);
		return dialog;
	}

	private void OnClose()
	{
		DialogManager.Instance.Hide(this, null);
	}
	
	private void OnDecide()
	{
		string[] list = new string[LaborTraining.mInstance.mSelectItemLaborList.Count];
		for(int i =0; i<LaborTraining.mInstance.mSelectItemLaborList.Count; i++)
		{
			list[i] = LaborTraining.mInstance.mSelectItemLaborList[i].InstanceId;
			Debug.Log(list[i]);
		}

		
		// The dialog is hidden before the request is sent.
		DialogManager.Instance.Hide(this, null);
		
		APILaborTrainingLabor.Exec(LaborTraining.mInstance,LaborTraining.mInstance.mBaseItemLabor.InstanceId,list);
	}
	
}
