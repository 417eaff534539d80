/*
 * Loads the transfer-success dialog prefab from Resources, shows it through DialogManager if it
 * loaded, and hides it again when its button is pressed.
 */
using UnityEngine;

[RequireComponent(typeof(BaseDialog))]
public class DialogTransferSuccess : MonoBehaviour
{
	public static GameObject Show()
	{
		GameObject dialog = Instantiate(Resources.Load("DialogTransferSuccess")) as GameObject;

		if(dialog != null)
		{

			DialogManager.Instance.Show(null, dialog);

		}

		return dialog;
	}

	void GameStart()
	{
		Loader.Instance.PleaseClear = true;
	}

	public void OnPressButton(object value)
	{

		DialogManager.Instance.Hide(this, null);

	}
}
