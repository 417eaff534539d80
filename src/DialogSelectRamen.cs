using System.Collections;
using UnityEngine;

/// <summary>
/// The friend's ramen to choose one to eat. A tapped cell opens DialogRamen in place of this
/// dialog; closing that one without eating comes back here (OnHidden).
/// </summary>
[RequireComponent(typeof(BaseDialog))]
public class DialogSelectRamen : MonoBehaviour
{
	public UIRamenSlot ramenSlot;

	public static GameObject Show(DialogManager.DialogManagerDelegate onHidden)
	{
		GameObject dialog = Instantiate(Resources.Load("Dialogs/DialogSelectRamen")) as GameObject;
		if (dialog != null) {
			DialogSelectRamen dialogSelectRamen = dialog.GetComponent<DialogSelectRamen>();
			dialogSelectRamen.ramenSlot.SetRamenSlot(StatusAccessor.Status.FriendStatus.RamenSlot, true, false, null);
			DialogManager.Instance.Show(null, dialog, onHidden);
		}
		return dialog;
	}

	/// <summary>
	/// The hidden callback of the DialogRamen opened from here: no data means it was closed
	/// without eating.
	/// </summary>
	public void OnHidden(Component iSender, Hashtable aData)
	{
		if (aData == null) {
			Show(null);
		}
	}

	public void Hide()
	{
		DialogManager.Instance.Hide(this, null);
	}

	public void OnPressButton(object value)
	{
		Hide();
	}
}
