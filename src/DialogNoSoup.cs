using UnityEngine;

/// <summary>
/// Tells the player that a ramen needs soup: a finished soup waits in a soup slot, or a soup has
/// to be made; the go button opens the soup screen at the given slot.
/// </summary>
[RequireComponent(typeof(BaseDialog))]
public class DialogNoSoup : MonoBehaviour
{
	public GameObject messageCompleted;
	public GameObject messageMakeSoup;
	public GameObject goButton;

	private int slotNo_;

	public static GameObject Show(bool hasCompleted, int slotNo = -1)
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogNoSoup")) as GameObject;
		if (dialog != null) {
			DialogNoSoup dialogNoSoup = dialog.GetComponent<DialogNoSoup>();
			dialogNoSoup.slotNo_ = slotNo;
			dialogNoSoup.messageCompleted.SetActive(hasCompleted);
			dialogNoSoup.messageMakeSoup.SetActive(!hasCompleted);
			DialogManager.Instance.Show(null, dialog);
		}
		return dialog;
	}

	public void OnPressButton(object value)
	{
		DialogManager.Instance.Hide(this, null);
		if (value as GameObject == goButton) {
			Loader.Instance.PushScene("MakeSoup", new RamenPacket(RamenPacket.KEY_SOUP_SLOT_NO_INT, slotNo_));
		}
	}
}
