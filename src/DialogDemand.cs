/*
 * Yes/no dialog asking whether to send a friend request. It targets either one named user, shown
 * with their thumbnail, or a counted group. For a group the avatar parts are hidden and the
 * message moves up 30 units. The yes button runs the callback passed to SetData and then hides the
 * dialog, so SetData must run before it is pressed.
 */
using UnityEngine;

public class DialogDemand : BaseDialog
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

		iMessageLabel.text = userName + "さんに\nラーとも申請を送るの？";

		UserThumbnail.Instance.Show(friendRId, base.transform.Find("Avatar").gameObject, null);
	}
	public void SetData(int count, OnYesClickDeletege onYes)
	{
		onYesClickListener = onYes;

		UILabel iMessageLabel = base.transform.Find("Message").gameObject.GetComponent<UILabel>();

		iMessageLabel.text = count.ToString() + "人に\nラーとも申請を送るの？";
		base.transform.Find("Avatar").gameObject.SetActive(false);
		base.transform.Find("AvatarLine").gameObject.SetActive(false);
		base.transform.Find("Message").localPosition += new UnityEngine.Vector3(0, 30);
	}
}
