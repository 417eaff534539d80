using UnityEngine;

/// <summary>
/// Tapping a name opens that player's shop. This is a tap, not a drag: the release must land within
/// 10 pixels of the press on both axes, all limits exclusive.
/// </summary>
public class RankingTowerButton : MonoBehaviour
{
	public string userId;
	private Vector3  mouseStart;
	private bool pressFlag;

	public enum ButtonType
	{
		JUMP,
	}
	public ButtonType buttonType;
	
	void OnPress(bool b)
	{
		if(b && buttonType == ButtonType.JUMP)
		{
			mouseStart = Input.mousePosition;
			
		}
		if(!b && buttonType == ButtonType.JUMP)
		{
			if(mouseStart.y-10 < Input.mousePosition.y)
			{
				if(mouseStart.y+10 > Input.mousePosition.y)
				{
					if(mouseStart.x-10 < Input.mousePosition.x)
					{
						if(mouseStart.x+10 > Input.mousePosition.x)
						{
							// Rows for the player's own entry set an empty userId, so only rows
							// for other players can jump.
							if(userId != string.Empty){
								APIOperationGetFriendShopDirect.Exec(Loader.Instance.Main.GetComponent<Main>(), userId, "1", string.Empty);
							}
						}
					}
					
				}
				
			}
		}
		
	}
}
