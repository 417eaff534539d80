using UnityEngine;

/// <summary>
/// DialogSellAllRamen for the slot of the player's team tower.
/// </summary>
public class DialogTowerSellAllRamen : DialogSellAllRamen
{
	public static new GameObject Show(APIBase.IAPIBaseEventHandler handler, bool isTower)
	{
		return Show("Dialogs/DialogTowerSellAllRamen", handler, isTower);
	}
}
