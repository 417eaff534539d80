/*
 * Shows the sender's nickname followed by msgPostFix, and stores the sender's RID from the same
 * item. gotoSendersShop passes that RID to the present box dialog, and closedialog hides this
 * dialog with result "OK".
 */
using System.Collections;
using UnityEngine;

public class DialogPresentBoxReceiveDarepure2 : MonoBehaviour
{
	public UILabel labelMessage;

	public string msgPostFix;

	public string rId;

	public DialogPresentBoxReceiveDarepure2()
	{
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void disp(RamenPresentBoxNewItemSkelton skelton)
	{
		this.labelMessage.text = skelton.ABItemRef.FromNickName + this.msgPostFix;
		this.rId = skelton.ABItemRef.FromRID;
	}

	public void closedialog()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("result", "OK");
		DialogManager.Instance.Hide(this, hashtable);
	}

	public void gotoSendersShop()
	{
		RamenPresentBoxDialog.instance.challengeGotoSendersShop(this.rId);
	}
}
