/*
 * Asks whether to use a number of items to recover stamina; OK calls
 * BossDetail.Instance.useNinniku once and hides the dialog. Show reads the item id and count from
 * server status, then fills the message, the thumbnail and the owned count before displaying the
 * dialog.
 */
using UnityEngine;

//　スタミナ回復アイテム使用の確認ダイアログ
public class DialogNinnikuConfirm : BaseDialog
{
	/// <summary>
	/// This is reset to false on Show and set to true on the first OK press, so the OK handler's
	/// check blocks repeated presses.
	/// </summary>
	public bool pressed = false;

	public static GameObject Show()
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load("Dialogs/DialogNinnikuConfirm"));

		if (obj != null)
		{
			DialogNinnikuConfirm dialog = obj.GetComponent<DialogNinnikuConfirm>();
			dialog.pressed = false;
			
			string itemid = StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_id", "");
			string name =  StatusAccessor.Status.Master.GetItemName("4", itemid, "");
			// The fallback is an empty string, so int.Parse throws a FormatException if the server
			// has no value for the count.
			int num = int.Parse(StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_num", ""));
			string url = StatusAccessor.Status.Master.GetItemIconUrl("4", itemid, "");
			
			GameObject thumbnail = SGUtils.FindRecursive(obj,"Thumbnail");
			
			
			UILabel msg = dialog.transform.FindChild("Message").gameObject.GetComponent<UILabel>() as UILabel;
			msg.text = name+"を"+num+"個使って\nスタミナを回復しますか？";
			
			SGUtils.DestoroyChildrenAndLoadTexture(thumbnail,url);
			
			UILabel hasCount = dialog.transform.FindChild("HasCount").gameObject.GetComponent<UILabel>() as UILabel;
			// The owned count comes from the player's status and is shown as x followed by the
			// number.
			hasCount.text = "x"+StatusAccessor.Status.MyStatus.GarlicNum;

			DialogManager.Instance.Show(null, obj, null);
		}
		return obj;
	}
	
	public void OnPressOKButton()
	{
		if(pressed == false)
		{
			pressed = true;
			BossDetail.Instance.useNinniku();
			
			// The dialog is hidden right after the use call; further presses are already blocked
			// by pressed.
			DialogManager.Instance.Hide(this);
		}
	}

	/// <summary>
	/// Cancel hides the dialog without touching pressed, so no item is used.
	/// </summary>
	public void  OnPressCancelButton()
	{
		DialogManager.Instance.Hide(this);
	}
}
