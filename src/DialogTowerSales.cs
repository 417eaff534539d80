/*
 * Shows the working points, sales and experience passed to Show as plain numbers. If the prefab or
 * component is missing, the labels are skipped, and the button only hides the dialog.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
public class DialogTowerSales : MonoBehaviour
{
	public UILabel labelWorkingPoint;
	public UILabel labelSales;
	public UILabel labelExp;

	public static GameObject Show(long workingPoint, long sales, long exp)
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogTowerSales")) as GameObject;
		
		if (dialog != null) {
			DialogTowerSales dialogTowerSales = dialog.GetComponent<DialogTowerSales>();
			
			if (dialogTowerSales != null) {
				dialogTowerSales.labelWorkingPoint.text = workingPoint.ToString();
				dialogTowerSales.labelSales.text = sales.ToString();
				dialogTowerSales.labelExp.text = exp.ToString();
			}
			
			DialogManager.Instance.Show(null, dialog);
		}
		
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
	}
}
