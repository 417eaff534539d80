/*
 * Handles presses on ranking buttons. Jump buttons, which are the name labels in list rows,
 * navigate to the stored user's page when the press is released near the spot where it began.
 * Every other button type plays a sound and forwards its type to RankingButtonBase.
 */
using UnityEngine;

public class RankingButton : MonoBehaviour
{
	public enum ButtonType
	{
		CLOSE,
		JUMP,
		DAY,
		WEEK,
		MONTH,
		TOTAL,
		FRENDS,
		DOUKI,
		ALL,
		WINNING
	}
	
	private Vector3 mouseStart;
	
	public RankingButtonBase dialog;
	
	public string userId;
	
	public ButtonType buttonType;

	private void Start()
	{
		if (buttonType == ButtonType.JUMP)
		{
			// Rows are created at runtime, so jump buttons look up the dialog by scene path
			// instead of through an inspector reference.
			dialog = GameObject.Find("Ranking/UI Root (2D)/Camera/Anchor/Panel/Main/Buttons").GetComponent<RankingButtonBase>();
		}
	}

	private void OnPress(bool b)
	{
		if (b)
		{
			if (buttonType == ButtonType.JUMP)
			{
				mouseStart = Input.mousePosition;
			}
		}

		if (!b)
		{
			if (buttonType == ButtonType.JUMP)
			{
				// Release counts as a tap only within 10 pixels of the press on both axes, with
				// strict bounds. Press at (100, 200) and release at (105, 195) navigates; release
				// at (112, 200) is treated as a drag and ignored.
				if (mouseStart.y - 10f < Input.mousePosition.y)
				{
					if (mouseStart.y + 10f > Input.mousePosition.y)
					{
						if (mouseStart.x - 10f < Input.mousePosition.x)
						{
							if (mouseStart.x + 10f > Input.mousePosition.x)
							{
								if (userId != string.Empty)
								{
									NetLog.Log.d("goto " + userId);
									Loader.Instance.PopAll(new RamenPacket("friend_muid", userId));
								}
							}
						}
					}
				}
			}
			else
			{
				SoundManager.PlaySE("se28");
				
				dialog.DialogButtonClicked(buttonType);
			}
		}
	} 
}
