/*
 * Moves a walking character through states. A Goto method hands it a search task, and each
 * DoAction tick advances that task, then walks the resulting Path by the time since the last tick,
 * then reports arrival to the manager. Counter and table routes are cut at the first cell next to
 * the target. Carried ramen is two child sprite copies, one per facing group, refreshed whenever
 * HasRamen or the direction changes. Setting IsBusy mid-walk shortens the route to the next cell.
 */
using UnityEngine;

public class Labor : Ghost
{
	/// <summary>
	/// Only ever set to 0 in this class, so after reaching the counter the countdown is already
	/// expired and the counter callback fires on the next tick.
	/// </summary>
	private long timeoutInterval_ = 0;
	private Sprite sweat_ = null;
	private Sprite ramenFront_ = null;
	private Sprite ramenBack_ = null;
	private bool hasRamen_ = false;

	public Labor(GhostManager manager, Sprite sprite = null) : base(manager, sprite)
	{
	}

	public int Index { get; set; }
	public Customer customer { get; set; }
	public SlotItemRamen order { get; set; }

	public override void Destroy()
	{
		RemoveSweat();
		RemoveRamen();
		base.Destroy();
	}
	/*
	 * ラーメン
	 */
	public bool HasRamen
	{
		get
		{
			return hasRamen_;
		}

		set
		{
			hasRamen_ = value;
			SetRamen();
		}
	}
	/// <summary>
	/// Without ramen both copies are hidden. With ramen exactly one copy matches each of the four
	/// handled facings, and any other direction value hides both. Copies not yet loaded are
	/// skipped, and their load callbacks call this again.
	/// </summary>
	private void SetRamen()
	{
		if (hasRamen_)
		{
			if (ramenFront_ != null) ramenFront_.gameObject.SetActive(Direction == (int)DirectionType.Front || Direction == (int)DirectionType.Right);
			if (ramenBack_ != null) ramenBack_.gameObject.SetActive(Direction == (int)DirectionType.Back1 || Direction == (int)DirectionType.Left);
		}
		else
		{
			if (ramenFront_ != null) ramenFront_.gameObject.SetActive(false);
			if (ramenBack_ != null) ramenBack_.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Reapplies ramen visibility after the base turns the character, so the copy matching the new
	/// facing shows.
	/// </summary>
	public override void SetDirection(int dir, bool isForce = false)
	{
		base.SetDirection(dir, isForce);
		SetRamen();
	}

	/*
	 * 
	 * 状態
	 */
	// ビジー状態
	public override bool IsBusy
	{
		get
		{
			return base.IsBusy;
		}
		set
		{
			// Becoming busy with a route in progress trims it to end at the next cell. In
			// GOTO_SOMEWHERE that arrival is then reported as OnLaborOrdered.
			if (value && path_ != null)
			{
				path_.Interrupt();
			}
			base.IsBusy = value;
		}
	}

	/**
	 * 汗
	 */
	public void AddSweat()
	{
	}
	/// <summary>
	/// On success it keeps the loaded Sprite and offsets it by minus half its width in X and by its
	/// own height in Y.
	/// </summary>
	public void OnSweatLoaded(bool isSuccess, object obj)
	{
		if (isSuccess)
		{
			var go = obj as GameObject;
			sweat_ = go.GetComponent<Sprite>();
			sweat_.X = -sweat_.Width / 2;
			sweat_.Y = sweat_.Height;
		}
	}
	public void RemoveSweat()
	{
		if (sweat_ != null)
		{
			sweat_.Remove();
		}
	}

	/// <summary>
	/// Loads the laborRamen prefab twice under this character's sprite, one copy for back facings
	/// and one for front. Without a sprite nothing loads.
	/// </summary>
	public void AddRamen()
	{
        if (Sprite!= null)
        {
            SWFLoader.InstantiateSync(Sprite, manager_.laborRamen, OnRamenBackLoaded);
            SWFLoader.InstantiateSync(Sprite, manager_.laborRamen, OnRamenFrontLoaded);
        }
	}
    private void OnRamenBackLoaded(bool isSuccess, Object obj)
    {
        if (isSuccess)
        {
            var go = obj as GameObject;
            ramenBack_ = go.GetComponent<Sprite>();
            Sprite.AddChildAt(1000, ramenBack_);
            ramenBack_.X = -ramenBack_.Width / 2;
            ramenBack_.Y = ramenBack_.Height;
            // Calling SetRamen from each callback gives a copy the right visibility whichever load
            // finishes first.
            SetRamen();
        }
    }
    private void OnRamenFrontLoaded(bool isSuccess, Object obj)
    {
        if (isSuccess)
        {
            var go = obj as GameObject;
            ramenFront_ = go.GetComponent<Sprite>();
            Sprite.AddChildAt(-1, ramenFront_);
            ramenFront_.X = -ramenFront_.Width / 2;
            ramenFront_.Y = ramenFront_.Height;
            SetRamen();
        }
    }
	public void RemoveRamen()
	{
		if (ramenFront_ != null)
		{
			ramenFront_.Remove();
		}
		if (ramenBack_ != null)
		{
			ramenBack_.Remove();
		}
	}

	/// <summary>
	/// Each Goto stores a search task for DoAction. The chosen status decides how the finished
	/// route is trimmed and which manager callback reports arrival.
	/// </summary>
	public void GotoCounter(Task task)
	{
		Task = task;
		status_ = Status_t.STATUS_SEARCH_COUNTER;
	}
	public void GotoTable(Task task)
	{
		Task = task;
		status_ = Status_t.STATUS_SEARCH_TABLE;
	}
	public void GotoSomewhere(Task task)
	{
		Task = task;
		status_ = Status_t.STATUS_SEARCH_SOMEWHERE;
	}
	public override void DoAction()
	{
		// lastTime_ is refreshed every tick, even while idle or searching, so waiting time is not
		// added to the first walking step.
		long now = APIBase.GetEpochMillsAdjustServer();
		long elapse = now - lastTime_;
		lastTime_ = now;

		switch (status_)
		{
			case Status_t.STATUS_NOTHING:
				break;

			case Status_t.STATUS_SEARCH_SOMEWHERE:
				// Once ProcessTask returns true, the task's Result becomes the route and the task
				// is released.
				if ((Task != null) && ProcessTask())
				{
					path_ = Task.Result as Path;
					Task = null;
					status_ = Status_t.STATUS_GOTO_SOMEWHERE;
				}
				break;
			case Status_t.STATUS_GOTO_SOMEWHERE:
				if (path_ != null)
				{
					var pos = path_.Next(elapse);
					Walk(pos.position, pos.direction);
					if (path_.IsReached)
					{
						path_ = null;
						// path_ is cleared first, so this arrival callback runs once.
						if (IsBusy)
						{
							manager_.OnLaborOrdered(this);
						} 
						else
						{
							manager_.OnLaborReachedSomewhere(this);
						}
					}
				}
				break;

			case Status_t.STATUS_SEARCH_COUNTER:
				if ((Task != null) && ProcessTask())
				{
					path_ = Task.Result as Path;
					Task = null;
					// Keeps the route only up to the first cell beside the counter. If none is
					// adjacent, the -1 index makes Chop leave the full route.
					path_.Chop(GetCounterIndex());
					status_ = Status_t.STATUS_GOTO_COUNTER;
				}
				break;
			case Status_t.STATUS_GOTO_COUNTER:
				if (path_ != null)
				{
					var pos = path_.Next(elapse);
					Walk(pos.position, pos.direction);
					if (path_.IsReached)
					{
						path_ = null;
						// Arrival only stands the avatar still. The else branch reports
						// OnLaborReachedCounter from the next tick on, every tick until the status
						// changes.
						timeoutInterval_ = 0;
						avatar.Act("STAND");
					}
				} 
				else
				{
					timeoutInterval_ -= elapse;
					if (timeoutInterval_ <= 0)
					{
						manager_.OnLaborReachedCounter(this);
					}
				}
				break;

			case Status_t.STATUS_SEARCH_TABLE:
				if ((Task != null) && ProcessTask())
				{
					path_ = Task.Result as Path;
					Task = null;
					path_.Chop(GetTableIndex());
					status_ = Status_t.STATUS_GOTO_TABLE;
				}
				break;
			case Status_t.STATUS_GOTO_TABLE:
				if (path_ != null)
				{
					var pos = path_.Next(elapse);
					Walk(pos.position, pos.direction);
					if (path_.IsReached)
					{
						path_ = null;
						timeoutInterval_ = 0;
						avatar.Act("STAND");
					}
				}
				else
				{
					// The countdown is not decremented here. It stays 0 from arrival, so
					// OnLaborReachedTable is raised every tick until the status changes.
					if (timeoutInterval_ <= 0)
					{
						manager_.OnLaborReachedTable(this);
					}
				}
				break;
		}

		base.DoAction();
	}

	/**
	 * カウンター内の立ち止まる位置を取得
	 */
	private int GetCounterIndex()
	{
		Field.Point pos;
		Field.Point destPos = path_.Destination;
		for (int i = 0, max = path_.Count; i < max; i++)
		{
			pos = path_.GetPosition(i);
			if (((pos.x == destPos.x) && (pos.y == destPos.y - 1)) ||
				((pos.x == destPos.x - 1) && (pos.y == destPos.y)) ||
				((pos.x == destPos.x + 1) && (pos.y == destPos.y)) ||
				((pos.x == destPos.x) && (pos.y == destPos.y + 1)))
			{
				return i;
			}
		}
		return -1;
	}
	/**
	 * テーブル横の立ち止まる位置を取得
	 */
	private int GetTableIndex()
	{
		Field.Point pos;
		Field.Point destPos = customer.seat.Position;
		int dir = customer.seat.Direction;
		for (int i = 0, max = path_.Count; i < max; i++)
		{
			pos = path_.GetPosition(i);
			if (((dir == (int)DirectionType.Back1) && ((pos.x == destPos.x - 2 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x - 2 && pos.y == destPos.y) ||
				(pos.x == destPos.x - 2 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y - 0) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 1)))
				||
				((dir == (int)DirectionType.Front) && ((pos.x == destPos.x - 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 0) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 2 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 2 && pos.y == destPos.y + 0) ||
				(pos.x == destPos.x + 2 && pos.y == destPos.y + 1)))
				||
				((dir == (int)DirectionType.Left) && ((pos.x == destPos.x - 1 && pos.y == destPos.y - 2) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y - 2) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y - 2) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 0) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 0) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 1)))
				||
				((dir == (int)DirectionType.Right) && ((pos.x == destPos.x - 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y - 1) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 0) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 0) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 1) ||
				(pos.x == destPos.x - 1 && pos.y == destPos.y + 2) ||
				(pos.x == destPos.x + 0 && pos.y == destPos.y + 2) ||
				(pos.x == destPos.x + 1 && pos.y == destPos.y + 2))))
			{
				return i;
			}
		}
		return -1;
	}
}
