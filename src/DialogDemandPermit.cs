/*
 * Yes/no dialog asking whether to accept the named user's friend request, with their thumbnail.
 * The yes button runs the callback given to SetData, then hides the dialog.
 */
using UnityEngine;

public class DialogDemandPermit : BaseDialog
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

		iMessageLabel.text = userName + "さんからの\nラーとも申請を受けるの？\n「はい」を選ぶと、あなたと\nラーともになるよ";
		UserThumbnail.Instance.Show(friendRId, base.transform.Find("Avatar").gameObject, null);
	}
}
