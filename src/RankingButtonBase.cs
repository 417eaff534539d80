/*
 * Keeps the ranking tab state as two numbers, modeType (0 friends, 1 douki, 2 all users, 3
 * consecutive wins) and timeType (0 day, 1 week, 2 month, 3 total), and swaps each button sprite
 * between the 0-suffixed and 1-suffixed names, where 1 marks the selection. Mode changes start a
 * new API request through Ranking; time changes redraw from data already fetched. Each change
 * first un-highlights the old selection using the stored value and only then assigns the new one.
 */
using UnityEngine;

public class RankingButtonBase : MonoBehaviour
{
	public Ranking main;
	
	private UISprite buttonSprite;
	
	/// <summary>
	/// Holds 0 to 3 for day, week, month and total, matching button1 to button4.
	/// </summary>
	private int timeType;
	
	/// <summary>
	/// Holds 0 to 3 for friends, douki, all users and wins; the mode buttons are found by scene
	/// name, not by reference.
	/// </summary>
	private int modeType;

	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	
	private string daySpriteName1 = "rnk_btn_day0";
	private string daySpriteName2 = "rnk_btn_day1";
	
	private string weekSpriteName1 = "rnk_btn_week0";
	private string weekSpriteName2 = "rnk_btn_week1";
	
	private string monthSpriteName1 = "rnk_btn_month0";
	private string monthSpriteName2 = "rnk_btn_month1";
	
	private string totalSpriteName1 = "rnk_btn_sougo0";
	private string totalSpriteName2 = "rnk_btn_sougo1";
	
	private string frendsUserSpriteName1 = "rnk_btn1_ratomo0";
	private string frendsUserSpriteName2 = "rnk_btn1_ratomo1";
	
	private string doukiUserSpriteName1 = "rnk_btn1_douki0";
	private string doukiUserSpriteName2 = "rnk_btn1_douki1";
	
	private string allUserSpriteName1 = "rnk_btn1_alluser0";
	private string allUserSpriteName2 = "rnk_btn1_alluser1";
	
	private string winningUserSpriteName1 = "rnk_btn1_rensyo0";
	private string winningUserSpriteName2 = "rnk_btn1_rensyo1";
	
	private void Start()
	{
		
	}
	
	/// <summary>
	/// Pressing the tab that is already selected does nothing. CLOSE and JUMP are accepted but do
	/// nothing here.
	/// </summary>
	public void DialogButtonClicked(RankingButton.ButtonType type)
	{
		Debug.Log("DialogButtonClicked:" + type);
		switch (type)
		{
		case RankingButton.ButtonType.CLOSE:
			break;
		case RankingButton.ButtonType.JUMP:
			break;
		case RankingButton.ButtonType.DAY:
			// The reset must run while timeType still holds the old tab, so the right button loses
			// its highlight.
			if (timeType != 0)
			{
				TimeButtonSpriteReset();
				buttonSprite = button1.GetComponent<UISprite>();
				buttonSprite.spriteName = daySpriteName2;
				buttonSprite.MakePixelPerfect();
				
				timeType = 0;
				
				// Only the friends and all-users modes have per-period data; in the other two
				// modes buttons 2 to 4 are hidden.
				if (modeType == 0)
				{
					main.SetUserDayRanking();
				}
				else if (modeType == 2)
				{
					main.SetAllUserDayRanking();
				}
			}
			break;
		case RankingButton.ButtonType.WEEK:
			if (timeType != 1)
			{
				TimeButtonSpriteReset();
				buttonSprite = button2.GetComponent<UISprite>();
				buttonSprite.spriteName = weekSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				timeType = 1;
				
				if (modeType == 0)
				{
					main.SetUserWeekRanking();
				}
				else if (modeType == 2)
				{
					main.SetAllUserWeekRanking();
				}
			}
			break;
		case RankingButton.ButtonType.MONTH:
			if (timeType != 2)
			{
				TimeButtonSpriteReset();
				buttonSprite = button3.GetComponent<UISprite>();
				buttonSprite.spriteName = monthSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				timeType = 2;
				
				if (modeType == 0)
				{
					main.SetUserMonthRanking();
				}
				else if (modeType == 2)
				{
					main.SetAllUserMonthRanking();
				}
			}
			break;
		case RankingButton.ButtonType.TOTAL:
			if (timeType != 3)
			{
				TimeButtonSpriteReset();
				buttonSprite = button4.GetComponent<UISprite>();
				buttonSprite.spriteName = totalSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				timeType = 3;
				
				if (modeType == 0)
				{
					main.SetUserTotalRanking();
				}
				else if (modeType == 2)
				{
					main.SetAllUserTotalRanking();
				}
			}
			break;
		// A mode change also resets the time tab to day, because the API response for the new mode
		// always draws its day or only view.
		case RankingButton.ButtonType.FRENDS:
			if (modeType != 0)
			{
				TimeButtonSpriteReset();
				ModeButtonSpriteReset();
				buttonSprite = GameObject.Find("Frends").GetComponent<UISprite>();
				buttonSprite.spriteName = frendsUserSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				buttonSprite = button1.GetComponent<UISprite>();
				buttonSprite.spriteName = daySpriteName2;
				
				timeType = 0;
				modeType = 0;
				
				button2.SetActive(true);
				button3.SetActive(true);
				button4.SetActive(true);
				
				// Results come back through Ranking.APIEventHandler, which then draws the friends
				// day ranking.
				main.CallSalesRanking();
			}
			break;
		case RankingButton.ButtonType.DOUKI:
			if (modeType != 1)
			{
				TimeButtonSpriteReset();
				ModeButtonSpriteReset();
				buttonSprite = GameObject.Find("Douki").GetComponent<UISprite>();
				buttonSprite.spriteName = doukiUserSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				buttonSprite = button1.GetComponent<UISprite>();
				buttonSprite.spriteName = daySpriteName2;
				
				timeType = 0;
				modeType = 1;
				
				// Douki and wins have a single list, so the week, month and total tabs are hidden.
				button2.SetActive(false);
				button3.SetActive(false);
				button4.SetActive(false);
				
				main.CallRankingInGrade();
			}
			break;
		case RankingButton.ButtonType.ALL:
			if (modeType != 2)
			{
				TimeButtonSpriteReset();
				ModeButtonSpriteReset();
				buttonSprite = GameObject.Find("All").GetComponent<UISprite>();
				buttonSprite.spriteName = allUserSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				buttonSprite = button1.GetComponent<UISprite>();
				buttonSprite.spriteName = daySpriteName2;
				
				timeType = 0;
				modeType = 2;
				
				button2.SetActive(true);
				button3.SetActive(true);
				button4.SetActive(true);
				
				main.CallAllSalesRanking();
			}
			break;
		case RankingButton.ButtonType.WINNING:
			if (modeType != 3)
			{
				TimeButtonSpriteReset();
				ModeButtonSpriteReset();
				buttonSprite = GameObject.Find("Wins").GetComponent<UISprite>();
				buttonSprite.spriteName = winningUserSpriteName2;
				buttonSprite.MakePixelPerfect();
				
				buttonSprite = button1.GetComponent<UISprite>();
				buttonSprite.spriteName = daySpriteName2;
				
				timeType = 0;
				modeType = 3;
				
				button2.SetActive(false);
				button3.SetActive(false);
				button4.SetActive(false);
				
				main.CallAllConsWinsRanking();
			}
			break;
		}
	}
	
	/// <summary>
	/// Restores the unselected sprite of whichever time button timeType names; a value outside 0 to
	/// 3 changes nothing.
	/// </summary>
	private void TimeButtonSpriteReset()
	{
		switch (timeType)
		{
		case 0:
			buttonSprite = button1.GetComponent<UISprite>();
			buttonSprite.spriteName = daySpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		case 1:
			buttonSprite = button2.GetComponent<UISprite>();
			buttonSprite.spriteName = weekSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		case 2:
			buttonSprite = button3.GetComponent<UISprite>();
			buttonSprite.spriteName = monthSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		case 3:
			buttonSprite = button4.GetComponent<UISprite>();
			buttonSprite.spriteName = totalSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		}
	}
	
	public void JumpButtonClicked(GameObject go)
	{
		// Logs the rank label text of the given row.
		NetLog.Log.d(go.transform.FindChild("RankerRank").GetComponent<UILabel>().text);
	}
	
	/// <summary>
	/// Restores the unselected sprite of the mode button for the current modeType.
	/// </summary>
	private void ModeButtonSpriteReset()
	{
		switch (modeType)
		{
		case 0:
			buttonSprite = GameObject.Find("Frends").GetComponent<UISprite>();
			buttonSprite.spriteName = frendsUserSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		case 1:
			buttonSprite = GameObject.Find("Douki").GetComponent<UISprite>();
			buttonSprite.spriteName = doukiUserSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		case 2:
			buttonSprite = GameObject.Find("All").GetComponent<UISprite>();
			buttonSprite.spriteName = allUserSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		case 3:
			buttonSprite = GameObject.Find("Wins").GetComponent<UISprite>();
			buttonSprite.spriteName = winningUserSpriteName1;
			buttonSprite.MakePixelPerfect();
			break;
		}
	}
	
	/// <summary>
	/// Clears the old highlights before forcing both state values back to 0, so reopening the scene
	/// always starts on friends and day with every time tab visible.
	/// </summary>
	public void Init()
	{
		TimeButtonSpriteReset();
		ModeButtonSpriteReset();
		
		buttonSprite = GameObject.Find("Frends").GetComponent<UISprite>();
		buttonSprite.spriteName = frendsUserSpriteName2;
		buttonSprite.MakePixelPerfect();
		
		buttonSprite = button1.GetComponent<UISprite>();
		buttonSprite.spriteName = daySpriteName2;
		
		timeType = 0;
		modeType = 0;
		
		button2.SetActive(true);
		button3.SetActive(true);
		button4.SetActive(true);
	}
}
