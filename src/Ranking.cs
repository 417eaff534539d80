/*
 * Drives the ranking scene: it fetches ranking data from server API calls, picks a background and
 * fills a scrollable list with one row per ranked player, plus a header with the player's own rank
 * and gold. Showing the scene resets the mode buttons and requests the friend list; when that
 * succeeds, a sales ranking is requested for the player and the friends whose FriendStatus is "A".
 * Each API success lands in APIEventHandler, which rebuilds the list window, switches the
 * background and hands the fetched data to one of the Set methods. Those methods are also called
 * directly by RankingButtonBase when the time tabs change, so each one rebuilds the list itself.
 */
using System.Collections.Generic;

using UnityEngine;

public class Ranking : SceneController, APIBase.IAPIBaseEventHandler
{
	public GameObject unit;
	private GameObject go;
	
	/// <summary>
	/// Prefab cloned by RankFieldReset; rankObject holds the live clone and is destroyed and
	/// replaced on every reset.
	/// </summary>
	public GameObject rankWindow;
	public GameObject rankObject;
	public UIDragPanelContents dragField;
	
	/// <summary>
	/// Four backgrounds, one per ranking kind; BackgroundChange shows exactly one of them for the
	/// values 1 to 4.
	/// </summary>
	public GameObject bg1;
	public GameObject bg2;
	public GameObject bg3;
	public GameObject bg4;
	
	public UILabel userRank;
	public UILabel userName;
	public UILabel userGold;
	
	public GameObject panels;
	
	public RankingButtonBase buttonBase;
	public RankingAdapter adapter;

	public UILabel messageLabel;

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}

	/// <summary>
	/// Starts with only bg1 visible, which matches the friends day ranking shown first. The
	/// nickname label is set once here and is never changed by the ranking data.
	/// </summary>
	private void Start()
	{
		bg2.SetActive(false);
		bg3.SetActive(false);
		bg4.SetActive(false);

		userName.text = StatusAccessor.Status.MyStatus.NickName;
	}

	/// <summary>
	/// Begins the load chain; Init must run first so the buttons show the friends and day selection
	/// that the first ranking will match.
	/// </summary>
	public override void OnShowScene(RamenPacket packet)
	{
		buttonBase.Init();
		APIFriend2GetFriends.Exec(this);
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		ClearStatus();
	}
	
	/// <summary>
	/// Hiding the scene replaces the list window with an empty fresh clone.
	/// </summary>
	public override void ClearStatus()
	{
		RankFieldReset();
	}
	
	/// <summary>
	/// Any value other than 1 to 4 falls through the switch and leaves all four backgrounds as they
	/// were.
	/// </summary>
	public void BackgroundChange(int i)
	{
		switch (i)
		{
		case 1:
			bg1.SetActive(true);
			bg2.SetActive(false);
			bg3.SetActive(false);
			bg4.SetActive(false);
			break;
		case 2:
			bg2.SetActive(true);
			bg1.SetActive(false);
			bg3.SetActive(false);
			bg4.SetActive(false);
			break;
		case 3:
			bg3.SetActive(true);
			bg1.SetActive(false);
			bg2.SetActive(false);
			bg4.SetActive(false);
			break;
		case 4:
			bg4.SetActive(true);
			bg1.SetActive(false);
			bg2.SetActive(false);
			bg3.SetActive(false);
			break;
		}
	}
	
	/// <summary>
	/// Builds the id list for the friends ranking, with the player's own id in slot 0 followed by
	/// every friend whose FriendStatus is "A". For example, with three friends of which two have
	/// status "A", the request gets three ids: self, friend one, friend two.
	/// </summary>
	public void CallSalesRanking()
	{
		List<string> list = new List<string>();
		
		for (int i = 0; i < APIFriend2GetFriends.FriendDatas.Length; i++)
		{
			if (APIFriend2GetFriends.FriendDatas[i].FriendStatus == "A")
			{
				list.Add(APIFriend2GetFriends.FriendDatas[i].FriendMUId);
			}
		}
		
		// One slot more than the filtered friends, so the player's own id always comes first even
		// with no friends.
		string[] allMuIds = new string[list.Count + 1];
		
		allMuIds[0] = StatusAccessor.Status.MyStatus.MUId;
		
		for (int i = 0; i < list.Count; i++)
		{
			allMuIds[i + 1] = list[i];
		}
		
		APIOperationGetSalesRanking.Exec(this, allMuIds);
	}
	
	public void CallAllSalesRanking()
	{
		APIOperationGetAllSalesRanking.Exec(this);
	}
	
	public void CallRankingInGrade()
	{
		APIOperationGetSalesRankingInGrade.Exec(this);
	}
	
	public void CallAllConsWinsRanking()
	{
		APIOperationGetAllConsWinsRanking.Exec(this);
	}
	
	/// <summary>
	/// Every check is a separate if, so the sender's type alone picks the branch; a failed call of
	/// any kind changes nothing on screen.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSender is APIFriend2GetFriends)
		{
			if (iSuccess)
			{
				// The loading transition is hidden only once the friend list has arrived; the
				// sales ranking request follows from here.
				Transition.Hide(0L);
		
				CallSalesRanking();
			}
		}

		if (iSender is APIOperationGetSalesRanking)
		{
			if (iSuccess)
			{
				RankFieldReset();
				BackgroundChange(1);
				SetUserDayRanking();
			}
		}
		
		if (iSender is APIOperationGetSalesRankingInGrade)
		{
			if (iSuccess)
			{
				RankFieldReset();
				BackgroundChange(2);
				SetAllUserRankingInGrade();
			}
		}
		
		if (iSender is APIOperationGetAllSalesRanking)
		{
			if (iSuccess)
			{
				RankFieldReset();
				BackgroundChange(3);
				SetAllUserDayRanking();
			}
		}
		
		if (iSender is APIOperationGetAllConsWinsRanking)
		{
			if (iSuccess)
			{
				RankFieldReset();
				BackgroundChange(4);
				SetAllConsWinsRanking();
			}
		}
	}
	
	/// <summary>
	/// Replaces the list window with a new clone parented under panels at unit scale and zero
	/// position. The drag field and adapter must be rewired to the new clone, because the old ones
	/// are destroyed with the previous window.
	/// </summary>
	private void RankFieldReset()
	{
		if (rankObject)
		{
			Destroy(rankObject);
		}
		
		rankObject = Instantiate(rankWindow) as GameObject;
		rankObject.transform.parent = panels.transform;
		rankObject.transform.localScale = Vector3.one;
		rankObject.transform.localPosition = Vector3.zero;
		
		dragField.draggablePanel = rankObject.GetComponent<UIDraggablePanel>();
		
		// The adapter comes from the new clone, so every Set method that runs afterwards adds rows
		// to that instance's items.
		adapter = rankObject.GetComponent<RankingAdapter>();
		adapter.main = this;
		adapter.ReloadItems();
	}

	/// <summary>
	/// Each RankingItem is a string array used as rank at 0, user id at 1, gold at 2 and name at 3.
	/// The header is set only when the player's own id appears in the rows; otherwise the header
	/// keeps whatever it showed before.
	/// </summary>
	public void SetUserDayRanking()
	{
		RankFieldReset();
		
		for (int i = 0; i < APIOperationGetSalesRanking.DayRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetSalesRanking.DayRankingss[i].RankingItem);
			
			if (StatusAccessor.Status.MyStatus.MUId == APIOperationGetSalesRanking.DayRankingss[i].RankingItem[1])
			{
				UserRankSet(APIOperationGetSalesRanking.DayRankingss[i].RankingItem[0], APIOperationGetSalesRanking.DayRankingss[i].RankingItem[2]);
			}
		}

		// An empty list shows the no-entries message; a non-empty one clears it.
		LengthCheck(APIOperationGetSalesRanking.DayRankingss.Length);
	}
	
	public void SetUserWeekRanking()
	{
		RankFieldReset();
		
		// The header first takes the first row's rank and gold, and the loop overwrites it when
		// the player's own id is found.
		UserRankSet(APIOperationGetSalesRanking.WeekRankingss[0].RankingItem[0], APIOperationGetSalesRanking.WeekRankingss[0].RankingItem[2]);
		
		for (int i = 0; i < APIOperationGetSalesRanking.WeekRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetSalesRanking.WeekRankingss[i].RankingItem);
			
			if (StatusAccessor.Status.MyStatus.MUId == APIOperationGetSalesRanking.WeekRankingss[i].RankingItem[1])
			{
				UserRankSet(APIOperationGetSalesRanking.WeekRankingss[i].RankingItem[0], APIOperationGetSalesRanking.WeekRankingss[i].RankingItem[2]);
			}
		}

		LengthCheck(APIOperationGetSalesRanking.WeekRankingss.Length);
	}
	
	public void SetUserMonthRanking()
	{
		RankFieldReset();

		UserRankSet(APIOperationGetSalesRanking.MonthRankingss[0].RankingItem[0], APIOperationGetSalesRanking.MonthRankingss[0].RankingItem[2]);

		for (int i = 0; i < APIOperationGetSalesRanking.MonthRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetSalesRanking.MonthRankingss[i].RankingItem);
			
			if (StatusAccessor.Status.MyStatus.MUId == APIOperationGetSalesRanking.MonthRankingss[i].RankingItem[1])
			{
				UserRankSet(APIOperationGetSalesRanking.MonthRankingss[i].RankingItem[0], APIOperationGetSalesRanking.MonthRankingss[i].RankingItem[2]);
			}
		}

		LengthCheck(APIOperationGetSalesRanking.MonthRankingss.Length);
	}
	
	public void SetUserTotalRanking()
	{
		RankFieldReset();

		UserRankSet(APIOperationGetSalesRanking.TotalRankingss[0].RankingItem[0], APIOperationGetSalesRanking.TotalRankingss[0].RankingItem[2]);

		for (int i = 0; i < APIOperationGetSalesRanking.TotalRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetSalesRanking.TotalRankingss[i].RankingItem);
			
			if (StatusAccessor.Status.MyStatus.MUId == APIOperationGetSalesRanking.TotalRankingss[i].RankingItem[1])
			{
				UserRankSet(APIOperationGetSalesRanking.TotalRankingss[i].RankingItem[0], APIOperationGetSalesRanking.TotalRankingss[i].RankingItem[2]);
			}
		}

		LengthCheck(APIOperationGetSalesRanking.TotalRankingss.Length);
	}
	
	/// <summary>
	/// The grade ranking supplies the player's own rank and gold as separate fields, so no row is
	/// matched against the player's id.
	/// </summary>
	public void SetAllUserRankingInGrade()
	{
		RankFieldReset();
		
		UserRankSet(APIOperationGetSalesRankingInGrade.SelfRanking.ToString(), APIOperationGetSalesRankingInGrade.SelfGold);
		
		for (int i = 0; i < APIOperationGetSalesRankingInGrade.Rankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetSalesRankingInGrade.Rankingss[i].RankingItem);
		}

		LengthCheck(APIOperationGetSalesRankingInGrade.Rankingss.Length);
	}
	
	public void SetAllUserDayRanking()
	{
		RankFieldReset();
		
		// The all-users rankings likewise carry the player's own rank and gold for each period in
		// separate fields.
		UserRankSet(APIOperationGetAllSalesRanking.DayUserRanking.ToString(), APIOperationGetAllSalesRanking.DayUserGold.ToString());
		
		for (int i = 0; i < APIOperationGetAllSalesRanking.DayRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetAllSalesRanking.DayRankingss[i].RankingItem);
		}

		LengthCheck(APIOperationGetAllSalesRanking.DayRankingss.Length);
	}
	
	public void SetAllUserWeekRanking()
	{
		RankFieldReset();
		
		UserRankSet(APIOperationGetAllSalesRanking.WeekUserRanking.ToString(), APIOperationGetAllSalesRanking.WeekUserGold.ToString());
		
		for (int i = 0; i < APIOperationGetAllSalesRanking.WeekRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetAllSalesRanking.WeekRankingss[i].RankingItem);
		}

		LengthCheck(APIOperationGetAllSalesRanking.WeekRankingss.Length);
	}
	
	public void SetAllUserMonthRanking()
	{
		RankFieldReset();
		
		UserRankSet(APIOperationGetAllSalesRanking.MonthUserRanking.ToString(), APIOperationGetAllSalesRanking.MonthUserGold.ToString());
		
		for (int i = 0; i < APIOperationGetAllSalesRanking.MonthRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetAllSalesRanking.MonthRankingss[i].RankingItem);
		}

		LengthCheck(APIOperationGetAllSalesRanking.MonthRankingss.Length);
	}
	
	public void SetAllUserTotalRanking()
	{
		RankFieldReset();

		UserRankSet(APIOperationGetAllSalesRanking.TotalUserRanking.ToString(), APIOperationGetAllSalesRanking.TotalUserGold.ToString());
		
		for (int i = 0; i < APIOperationGetAllSalesRanking.TotalRankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetAllSalesRanking.TotalRankingss[i].RankingItem);
		}

		LengthCheck(APIOperationGetAllSalesRanking.TotalRankingss.Length);
	}
	
	public void SetAllConsWinsRanking()
	{
		RankFieldReset();
		
		// In this mode the gold label shows the winning count instead of gold.
		UserRankSet(APIOperationGetAllConsWinsRanking.SelfRanking.ToString(), APIOperationGetAllConsWinsRanking.WinningCount.ToString());
		
		for (int i = 0; i < APIOperationGetAllConsWinsRanking.Rankingss.Length; i++)
		{
			adapter.items.Add(APIOperationGetAllConsWinsRanking.Rankingss[i].RankingItem);
		}

		LengthCheck(APIOperationGetAllConsWinsRanking.Rankingss.Length);
	}

	/// <summary>
	/// Formats the header: a rank of "0" leaves the rank label blank, while "12" becomes "12位".
	/// Gold is shown exactly as given.
	/// </summary>
	private void UserRankSet(string rank, string gold)
	{
		string tmpRank = rank;
		
		if (tmpRank == "0")
		{
			tmpRank = string.Empty;
		}
		else
		{	
			tmpRank += "位";
		}
		
		userRank.text = tmpRank;
		userGold.text = gold;
	}

	/// <summary>
	/// Only the message label changes; the list itself is filled by the caller.
	/// </summary>
	public void LengthCheck(int length)
	{
		if (length == 0)
		{
			messageLabel.text = "現在誰もランクインしていません";
		}
		else
		{
			messageLabel.text = string.Empty;
		}
	}
	
	/// <summary>
	/// Closes the scene with an empty packet.
	/// </summary>
	public void OnClose(object value)
	{
		RemoveSelf(new RamenPacket(string.Empty));
	}
}
