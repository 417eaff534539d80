/*
 * Tells the player that a delivery cannot go ahead for the given worker. Show loads the prefab and
 * passes the worker and a message (empty by default) to Initialize, which fills the label and
 * icon. OnClose hides it through the dialog manager.
 */
using UnityEngine;

public class DialogDeliveryNotSelect : BaseDialog {
	public ItemLabor itemLabor;
	public LaborIcon laborIcon;
	public UILabel messageLabel;

	public DialogDeliveryNotSelect()
	{

	}

	// 表示処理
	public static GameObject
		Show(ItemLabor labor, string message="")
	{
		GameObject Instance = GameObject.Instantiate(Resources.Load("DialogDeliveryNotSelect")) as GameObject;
		DialogDeliveryNotSelect dialog = Instance.GetComponent<DialogDeliveryNotSelect>();
		dialog.Initialize(labor, message);
		DialogManager.Instance.Show( null, Instance, null);
		return Instance;
	}

	public void Initialize(ItemLabor labor, string message)
	{
		messageLabel.text = message;

		laborIcon.Initialize(labor, true);
	}

	public void OnClose()
	{
		DialogManager.Instance.Hide(this);
	}
}
