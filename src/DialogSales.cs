using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
public class DialogSales : MonoBehaviour
{
	public UILabel labelSales;
	public UILabel labelExp;

	/// <summary>
	/// Shows what the shop sold while the player was away: the gold taken and the experience.
	/// </summary>
	public static GameObject Show(long sales, long exp)
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogSales")) as GameObject;
		
		if (dialog != null) {
			DialogSales dialogSales = dialog.GetComponent<DialogSales>();
			dialogSales.labelSales.text = sales.ToString();
			dialogSales.labelExp.text = exp.ToString();
			DialogManager.Instance.Show(null, dialog);
		}
		
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
	}
}
