/*
 * Shows the result of a friend request, with a message chosen by result code and the other
 * player's avatar loaded by friendRId.
 */
using UnityEngine;

/// <summary>
/// フレンドになれた時、「相手のプレイヤー名」さんとラーともになったよ！　のダイアログクラス
/// </summary>
public class DialogBecameFriend : BaseDialog
{
    void Start()
    {
        
    }
 
    void OnCloseClick()
    {
        DialogManager.Instance.Hide( this, null );

    }

    /// <summary>
    /// ラーともになったメッセージをだす
    /// </summary>
    public void SetData(string userName,string friendRId,int resultCode)
    {
		UILabel message   = transform.Find("Message").gameObject.GetComponent<UILabel>();
		
		// Result codes other than 0 and ERROR_ALREADY_CANCELED leave the prefab's message text
		// unchanged.
		if (resultCode == 0)
		{
			message.text = userName + "さんとラーともになったよ！";
		}
		else if (resultCode == ServerError.ERROR_ALREADY_CANCELED)
		{
			message.text  = userName + "さんはキャンセル済み\n(文言要変更)";
		}

		UserThumbnail.Instance.Show(friendRId, transform.Find("Avatar").gameObject);
    }
}
