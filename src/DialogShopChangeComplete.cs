/*
 * Closes the completion dialog, then returns control through ShopChange.OnClose.
 */
using UnityEngine;

public class DialogShopChangeComplete : BasicItemUtils
{
	public ShopChange main;

	public override void Init()
	{
		base.Init();
	}

	public void CloseClicked()
	{
		this.Hide(true);
		this.main.OnClose();
	}
}
