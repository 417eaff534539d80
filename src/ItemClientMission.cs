/*
 * Wraps one client mission's master-data record and ties it to the player's saved progress and to
 * the other missions in the master list. The main constructor copies the record, turns date and
 * time fields into MissionTimer values, and may register the mission with MissionTimer. Clear
 * conditions, player status, parent and children are looked up on first use and cached. The timing
 * properties combine end date, end time and weekday limits into one remaining time.
 */
using System;


public  class ItemClientMission : ItemBaseItem {

	/// <summary>
	/// Builds the mission from a master record. It registers the mission with MissionTimer only
	/// when it has a start scenario and now is still before StartDate or StartTime.
	/// </summary>
	public ItemClientMission(APIMasterspGetClientMissions.Missions item) {

		ItemId			= item.MissionId;

		OrderNum		= item.OrderNum;
		IsVisible		= item.IsVisible;
		HeadLine		= item.HeadLine;
		ClearExpr		= item.ClearExpr;

		Title			= item.Title;
		Caption			= item.Caption;
		ClearText		= item.ClearText;
		IsLimited		= item.IsLimited;

		DayOfWeek		= item.DayOfWeek;

		IsReset			= item.IsReset;

		MinLevel		= item.MinLevel;
		MaxLevel		= item.MaxLevel;

		ParentMissionId	= item.ParentMissionId;

		IsPlayScenario = item.IsPlayScenario;

		StartScenarioNum = item.StartScenarioNum;
		// Only the first StartScenarioNum entries of item.StartScenarios are read, so that list
		// must hold at least that many.
		StartScenarios = new string[StartScenarioNum];
		for ( int i = 0; i < StartScenarioNum; ++i ) {
			StartScenarios[i] = item.StartScenarios[i].StartScenarioText;
		}

		FinScenarioNum = item.FinScenarioNum;
		FinScenarios = new string[FinScenarioNum];
		for ( int i = 0; i < FinScenarioNum; ++i ) {
			FinScenarios[i] = item.FinScenarios[i].FinScenarioText;
		}

		ItemNum = item.ItemNum;
		Items	= item.Items;

		// A date of zero or less is stored as 0, and 0 means "no bound" to HasTimeLift and
		// TimeLeft.
		StartDate = (item.StartDate <= 0) ? 0 : MissionTimer.GetRamenTime(item.StartDate);
		EndDate   = (item.EndDate   <= 0) ? 0 : MissionTimer.GetRamenTime(item.EndDate);

		if ( !String.IsNullOrEmpty(item.StartTime) ) {
			StartTime = MissionTimer.GetRamenTime(item.StartTime);
		} else {
			StartTime = 0;
		}
		if ( !String.IsNullOrEmpty(item.EndTime) ) {
			EndTime   = MissionTimer.GetRamenTime(item.EndTime);
		} else {
			EndTime   = 0;
		}

		long now = MissionTimer.GetRamenTime();
		if ( HasStartScenario ) {
			if ( now < StartDate || now < StartTime ) {
				MissionTimer.Add(this);
			}
		}
	}

	/// <summary>
	/// Builds a mission from only an id and a clear expression. All other properties keep their
	/// defaults, so there are no scenarios and no time limits.
	/// </summary>
	public ItemClientMission(string missionId, string expr) {

		this.ItemId			= missionId;
		this.ClearExpr		= expr;
	}

	public int OrderNum {
		get;
		private set;
	}

	public bool IsVisible {
		get;
		private set;
	}

	public string HeadLine {
		get;
		private set;
	}

	public string ClearExpr {
		get;
		private set;
	}

	public string Title {
		get;
		private set;
	}

	public string Caption {
		get;
		private set;
	}

	public string ClearText {
		get;
		private set;
	}

	public bool IsLimited {
		get;
		private set;
	}

	public long StartDate {
		get;
		private set;
	}

	public long EndDate {
		get;
		private set;
	}

	public int DayOfWeek {
		get;
		private set;
	}

	public long StartTime {
		get;
		private set;
	}

	public long EndTime {
		get;
		private set;
	}

	public bool IsReset {
		get;
		private set;
	}

	public long MinLevel {
		get;
		private set;
	}

	public long MaxLevel {
		get;
		private set;
	}

	public string ParentMissionId {
		get;
		private set;
	}

	public bool IsPlayScenario {
		get;
		private set;
	}

	public int StartScenarioNum {
		get;
		private set;
	}

	public string[] StartScenarios {
		get;
		private set;
	}

	public int FinScenarioNum {
		get;
		private set;
	}

	public string[] FinScenarios {
		get;
		private set;
	}

	public int ItemNum {
		get;
		private set;
	}

	public APIMasterspGetClientMissions.Item[] Items {
		get;
		private set;
	}

	public string MissionId {
		get {
			return ItemId;
		}
	}

	/// <summary>
	/// True when any end limit is set: an end date, an end time or a weekday.
	/// </summary>
	public bool HasTimeLift {
		get {
			return ((EndDate > 0) || (EndTime > 0) || (DayOfWeek > 0));
		}
	}

	/// <summary>
	/// Takes the earliest of EndDate, EndTime and, when today matches DayOfWeek, the next midnight,
	/// then subtracts now. For example, with EndDate 5000, EndTime 3000 and now 1000, the result is
	/// 2000. It returns -1 when no limit applies.
	/// </summary>
	public long TimeLeft {
		get {
			long min = long.MaxValue;
			if ( EndDate > 0 ) {
				min = EndDate;
			}
			if ( (EndTime > 0) && (EndTime < min) ) {
				min = EndTime;
			}
			if ( DayOfWeek > 0 ) {
				// Multiplying by 10000 treats the MissionTimer value as milliseconds, since one
				// DateTime tick is 100 ns.
				DateTime day = new DateTime(MissionTimer.GetRamenTime() * 10000);
				// DayOfWeek is stored 1-based with Sunday as 1, while System.DayOfWeek has Sunday
				// as 0.
				if ( DayOfWeek == ((int)day.DayOfWeek + 1) ) {
					long rest = MissionTimer.GetNextMidnight();
					if ( rest < min ) {
						min = rest;
					}
				}
			}
			if ( min == long.MaxValue ) {
				return -1;
			}
			return min - MissionTimer.GetRamenTime();
		}
	}

	public bool HasCounter {
		get {
			return Cond.HasCounter;
		}
	}

	public long CurrentValue {
		get {
			// Reads only the counter at index 0 of the condition.
			return Cond.GetCurrentValue(0);
		}
	}

	public long Value {
		get {
			return Cond.GetValue(0);
		}
	}

	public bool IsNew {
		get {
			return MissionStatus.IsNew;
		}
		set {
			MissionStatus.IsNew = value;
		}
	}

	public bool IsPlayedScenario {
		get {
			return MissionStatus.IsPlayedScenario;
		}
		set {
			MissionStatus.IsPlayedScenario = value;
		}
	}

	/// <summary>
	/// The condition is parsed from ClearExpr on first access and then reused.
	/// </summary>
	public MissionCond Cond {
		get {
			if ( cond_ == null ) {
				cond_ = new MissionCond(this, ClearExpr);
			}
			return cond_;
		}
	}

	/// <summary>
	/// Finds the player's status entry by MissionId. If none exists, it creates one and adds it to
	/// the shared status list, so merely reading this property can change that list.
	/// </summary>
	public UserItemMissionStatus MissionStatus {
		get {
			if ( status_ == null ) {
				status_ = StatusAccessor.Status.MyStatus.MissionStatusList.Find(item => {
					return item.MissionId == MissionId;
				});
				if ( status_ == null ) {
					status_ = new UserItemMissionStatus(MissionId);
					StatusAccessor.Status.MyStatus.MissionStatusList.Add(status_);
				}
			}
			return status_;
		}
	}

	public bool Check(string[] idList = null, long inc = 1) {
		return Cond.Check(idList, inc);
	}

	public bool IsClear {
		get {
			return (MissionStatus.IsClear);
		}
	}

	public bool HasStartScenario {
		get {
			return (StartScenarioNum > 0);
		}
	}

	public bool HasFinScenario {
		get {
			return (FinScenarioNum > 0);
		}
	}

	public ItemClientMission Parent {
		get {
			if ( parent_ == null ) {
				// A null result is not cached, so a missing parent is looked up again on every
				// call.
				parent_ = StatusAccessor.Status.Master.ClientMissionList.GetMission(ParentMissionId);
			}
			return parent_;
		}
	}

	public ClientMissionList Children {
		get {
			// Collects missions whose ParentMissionId equals this id. The list is built once, so
			// missions added to the master list later are not seen.
			if ( children_ == null ) {
				children_ = new ClientMissionList();
				foreach ( ItemClientMission item in StatusAccessor.Status.Master.ClientMissionList ) {
					if ( item.ParentMissionId == MissionId ) {
						children_.Add(item);
					}
				}
			}
			return children_;
		}
	}

	private MissionCond				cond_;
	private UserItemMissionStatus	status_;

	private ClientMissionList		children_;
	private ItemClientMission		parent_;
}
