/*
 * Opens FriendInvite's ID input dialog when the press is released.
 */
using UnityEngine;

/// <summary>
/// 友ID入力画面の友達IDを入力するボタン
/// </summary>
public class FriendInviteButton : MonoBehaviour
{
	public FriendInvite main;
	void OnPress(bool b)
	{
		if (!b)
		{
			main.OnFriendId();
		}
	}
}
