using UnityEngine;

/// <summary>
/// Tells the player that a ramen needs noodles; the go button opens the shop at its noodle tab.
/// </summary>
[RequireComponent(typeof(BaseDialog))]
public class DialogNoNoodle : MonoBehaviour
{
	public GameObject goButton;

	public static GameObject Show()
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogNoNoodle")) as GameObject;
		if (dialog != null) {
			DialogManager.Instance.Show(null, dialog);
		}
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
		if (value as GameObject == goButton) {
			Loader.Instance.PushScene("RamenShop", new RamenPacket(RamenPacket.KEY_SHOPPING_INITIAL_TAB, "noodle"));
		}
	}
}
