/*
 * Looks up the child named AttachAvatar and passes its Sprite component, with an avatar ID, to
 * AvatarBuilder to draw the boss face when the object starts.
 */
using UnityEngine;

/**
 * ボスアバター.
 */
public class BossAvatar : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        string avatarID = StatusAccessor.Status.BossStatus.GetResourceName();

        avatarID = "1_0"; // ローカルに画像素材がたりないので、常に固定で、ゆずピーの顔を出す。
				
		Sprite sprite = SGUtils.FindRecursive(this.gameObject, "AttachAvatar").GetComponent<Sprite>(); //アバター
		AvatarBuilder.GetBossAvatar(sprite, avatarID, null);
	}
}
