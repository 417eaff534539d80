/*
 * Shows the event item from the last login-bonus response in an item panel. Closing it, by button
 * or back press, hides it and then opens the regular login bonus dialog.
 */
using UnityEngine;

public class DialogEventBonus : BaseDialog {
	public GameObject getItemObj;
	public UILabel bodyLabel;

	public DialogEventBonus(){}

	public void Init()
	{
		getItemObj.GetComponent<ItemGetPanel>().SetItemEx(APISessionLoginBonus.EventTypeId, APISessionLoginBonus.EventItemId, APISessionLoginBonus.EventNum, false, false, false);
	}

	public static GameObject Show()
	{
		GameObject Instance = GameObject.Instantiate(Resources.Load("DialogEventBonus")) as GameObject;
		DialogEventBonus Dialog = Instance.GetComponent<DialogEventBonus>();
		Dialog.Init();
		DialogManager.Instance.Show(null, Instance ,null);
		return Instance;
	}

	private void
	OnPressClose()
	{
		DialogManager.Instance.Hide(this);

		DialogLoginBonus.Show();
	}

	public override void PressBack()
	{
		OnPressClose();
	}
}
