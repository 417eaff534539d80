/*
 * Warns that the selection contains high-rarity entries. Show reads the server value
 * least_of_high_grade (default 1), puts it in the warning text, and places an icon for each
 * selected entry whose Rarity is at or above it. Deciding hides the dialog and continues through
 * LaborTraining.mInstance.OnLaborSelect, while closing only hides it.
 */
using UnityEngine;

public class DialogLaborTrainingRarity : MonoBehaviour
{
	public GameObject mLaborIconPrefab;
	public UILabel mWaringLabel;

	public static GameObject Show()
	{
		GameObject dialog = Instantiate (Resources.Load ("DialogLaborTrainingRarity")) as GameObject;
		
		var cntHigh = 0;
		dialog.GetComponent<DialogLaborTrainingRarity> ().mWaringLabel.text = "★"+StatusAccessor.Status.ServerStatus.GetInt("least_of_high_grade", 1).ToString() + "以上のレアバイトが\n含まれています。";
		for (int i = 0; i < LaborTraining.mInstance.mSelectItemLaborList.Count; i++) {
			if(LaborTraining.mInstance.mSelectItemLaborList[i].Rarity >= StatusAccessor.Status.ServerStatus.GetInt("least_of_high_grade", 1))
			{
				GameObject icon = Instantiate (dialog.GetComponent<DialogLaborTrainingRarity>().mLaborIconPrefab) as GameObject;
				icon.name = "LaborIcon" + (i+1);
				icon.transform.parent = dialog.transform;
				// cntHigh counts only the qualifying entries, so their icons pack into rows of
				// four at y 125, -25 and -175 without gaps. Icon names still use the list index +
				// 1.
				if (cntHigh < 4) {
					icon.transform.localPosition = new Vector3(-225+150*cntHigh, +125, 0);
				} else if (cntHigh < 8) {
					icon.transform.localPosition = new Vector3(-225+150*(cntHigh-4), -25, 0);
				} else if (cntHigh < 12) {
					icon.transform.localPosition = new Vector3(-225+150*(cntHigh-8), -175, 0);
				}
				icon.GetComponent<LaborIcon>().Initialize(LaborTraining.mInstance.mSelectItemLaborList[i],true);
				cntHigh++;
			}
		}
		
		DialogManager.Instance.Show(null, dialog);
		return dialog;
	}
	
	private void OnDecide()
	{
		DialogManager.Instance.Hide(this, null);
		LaborTraining.mInstance.OnLaborSelect();
	}
	
	private void OnClose()
	{
		DialogManager.Instance.Hide(this, null);
	}
}
