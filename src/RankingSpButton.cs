/*
 * Treats a press and release as a tap when the pointer moved less than 10 units on each axis, then
 * calls Loader.Instance.PopAll with a friend_muid packet carrying userId.
 */
using UnityEngine;

public class RankingSpButton : MonoBehaviour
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
			// The bounds are strict: a press at (100,200) with a release at (109,195) counts, but
			// a release at (110,200) does not.
			if(mouseStart.y-10 < Input.mousePosition.y)
			{
				if(mouseStart.y+10 > Input.mousePosition.y)
				{
					if(mouseStart.x-10 < Input.mousePosition.x)
					{
						if(mouseStart.x+10 > Input.mousePosition.x)
						{
							if(userId != string.Empty){
								NetLog.Log.d(new object[] {"ID=" + userId});
								Loader.Instance.PopAll(new RamenPacket("friend_muid", userId));
							}
						}
					}
					
				}
				
			}
		}
		
	}
}
