/*
 * Yes/no dialog asking whether to decline the named user's friend request, and warning that this
 * cannot be undone. The yes button runs the callback given to SetData, then hides the dialog.
 */
using UnityEngine;

public class DialogDemandReject : BaseDialog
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

		iMessageLabel.text = userName + "さんからの\nラーとも申請を本当に断っちゃうの？\n断ると取り消しできないよ！";

		UserThumbnail.Instance.Show(friendRId, base.transform.Find("Avatar").gameObject, null);
	}
}
