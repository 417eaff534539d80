using UnityEngine;

/// <summary>
/// Tells the player that a ramen slot was sold out at once.
/// </summary>
[RequireComponent(typeof(BaseDialog))]
public class DialogSellAllRamenComplete : MonoBehaviour
{
	public static GameObject Show()
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogSellAllRamenComplete")) as GameObject;
		if (dialog != null) {
			DialogManager.Instance.Show(null, dialog);
		}
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
	}
}
