/*
 * Asks before ending a friendship: SetData fills the message and avatar and keeps the yes
 * callback, which OnYesClick runs before hiding; closing hides without calling it.
 */
using UnityEngine;

/// <summary>
/// Asks for confirmation before ending a friendship.
/// </summary>
public class DialogRemoveFriend : BaseDialog
{
	public delegate void OnYesClickDeletege();
	private OnYesClickDeletege onYesClickListener;

	private void OnCloseClick()
	{
		DialogManager.Instance.Hide(this);
	}

	private void OnYesClick()
	{
		// SetData must run first, because the listener is unset until then.
		onYesClickListener();
		DialogManager.Instance.Hide(this);
	}

	public void SetData(string userName, string friendRId, OnYesClickDeletege onYes)
	{
		onYesClickListener = onYes;

		UILabel iMessageLabel = base.transform.Find("Message").gameObject.GetComponent<UILabel>();

		iMessageLabel.text = userName + "さんとの\nラーともを解除するの？";

		UserThumbnail.Instance.Show(friendRId, base.transform.Find("Avatar").gameObject, null);
	}
}
