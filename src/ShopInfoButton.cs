/*
 * Forwards a press on its object to the shop screen's locker action.
 */
using UnityEngine;

public class ShopInfoButton : MonoBehaviour {

	public ShopInfo					main;

	private void OnPress(bool b)
	{
		if (!b)
		{
			return;
		}

		// ロッカーを開く
		main.OnLocker();
	}
}
