/*
 * Yes/no dialog asking whether to withdraw the friend request sent to the named user, with that
 * user's thumbnail. The yes button runs the callback given to SetData, then hides the dialog.
 */
using UnityEngine;

public class DialogDemandCancel : BaseDialog
{
	public delegate void OnYesClickDeletege();
	private OnYesClickDeletege onYesClickListener;

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	private void OnCloseClick()
	{
		DialogManager.Instance.Hide(this);
	}

	private void OnYesClick()
	{
		onYesClickListener();
		DialogManager.Instance.Hide(this);
	}

	public void SetData(string userName, string friendRId, OnYesClickDeletege onYes)
	{
		onYesClickListener = onYes;

		UILabel iMessageLabel = base.transform.Find("Message").gameObject.GetComponent<UILabel>();

		UserThumbnail.Instance.Show(friendRId, base.transform.Find("Avatar").gameObject, null);
		iMessageLabel.text = userName + "さんへの\nラーとも申請を取り消すの？";
	}
}
