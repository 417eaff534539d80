/*
 * Runs a boss ghost as a per-frame state machine. Order methods such as Appear, GotoExit or Wait
 * store a path, a path-finding Task or a wait interval together with a status, and DoAction
 * advances that status on each call using the server-time milliseconds elapsed since the previous
 * call. When a walk ends or a wait runs out, it reports to the GhostManager through callbacks such
 * as OnBossAppeared or OnBossReachedExit, which then give the next order. Search states poll the
 * Task until it yields a Path. isClosed_ records whether this boss still has to shut the map door.
 */
using UnityEngine;

public class Boss : Ghost {
	public bool IsCompleted {get;set;}
	public Boss(GhostManager manager):base(manager) {
		// Starting closed means neither Destroy nor the walk toward somewhere touches the door
		// until Open is called.
		isClosed_ = true;
		IsCompleted = false;
	}

	public override void Destroy() {
		// Only a boss that was opened and has not yet left the door area closes it here, so the
		// door is not left open if the boss is removed mid-walk.
		if (!isClosed_) {
			manager_.Map.Door.Close();
		}
		
		if (null != Sprite) {
			Object.Destroy(Sprite.gameObject.GetComponent<BoxCollider>());
		}
		
		RemoveBalloon();
		base.Destroy();
	}

	public void Open() {
		isClosed_ = false;
	}

	public void Close() {
		isClosed_ = true;
	}

	public void AddCollider() {
		BoxCollider boxCollider = Sprite.gameObject.AddComponent<BoxCollider>();
		boxCollider.size = new Vector3(Sprite.Width, Sprite.Height, 1);
		// Raising the centre by half the height makes the box span upward from the sprite origin;
		// a height of 100 gives a box from y 0 to 100.
		boxCollider.center = new Vector3(0, Sprite.Height / 2, -40);
	}

	public void Appear(Path path) {
		path_ = path;
		status_ = Status_t.STATUS_APPEAR;
	}

	public void AddBalloon() {
		// Removing first keeps at most one balloon per boss; the new one is attached in
		// OnBalloonLoaded.
		RemoveBalloon();
		if (null != avatar && null != avatar.AccessoryBase) {
			SWFLoader.InstantiateSync(avatar.AccessoryBase, manager_.bossBaloon, OnBalloonLoaded);
		}
	}

	public void OnBalloonLoaded(bool isSuccess, object obj) {
		if (isSuccess) {
			GameObject go = obj as GameObject;
			Sprite bk = go.GetComponent<Sprite>();
			bk.X = 0;
			// The balloon is placed 34 units above the top of the boss sprite.
			bk.Y = Sprite.Height + 34;
	
			balloon_ = new Balloon(this, bk, 0.1f);
			manager_.Map.AddObject(balloon_);
		}
	}

	public void RemoveBalloon() {
		if (null != balloon_) {
			manager_.Map.RemoveObject(balloon_);
			balloon_.Sprite.Remove(true, false);
			balloon_ = null;
		}
	}

	public void GotoEntrance(Path path) {
		path_ = path;
		status_ = Status_t.STATUS_GOTO_ENTRANCE;
	}

	public void Enter() {
		// Entering is a fixed two-point path one cell toward lower x from the current cell.
		path_ = new Path(Speed);
		path_.Add(new Field.Point(x, y));
		path_.Add(new Field.Point(x - 1, y));
		status_ = Status_t.STATUS_ENTER;
	}

	public void GotoSomewhere(Task task) {
		Task = task;
		status_ = Status_t.STATUS_SEARCH_SOMEWHERE;
	}

	public void GotoExit(Task task) {
		Task = task;
		status_ = Status_t.STATUS_SEARCH_EXIT;
	}

	public void Out(Path path) {
		path_ = path;
		status_ = Status_t.STATUS_OUT;
	}

	public void GotoFar(Path path) {
		path_ = path;
		status_ = Status_t.STATUS_GOTO_FAR;
	}

	public void Wait(long interval) {
		interval_ = interval;
		status_ = Status_t.STATUS_WAIT;
		SetAction("STAND");
	}

	public override void DoAction() {
		// delta is the number of milliseconds since the previous DoAction, and each walk state
		// advances its path by this amount.
		long epochMills = APIBase.GetEpochMillsAdjustServer();
		long delta = epochMills - lastTime_;
		lastTime_ = epochMills;
		
		switch (status_) {
			case Status_t.STATUS_NOTHING:
				break;
			
			case Status_t.STATUS_APPEAR:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (path_.IsReached) {
						path_ = null;
						manager_.OnBossAppeared(this);
					}
				}
				break;

			case Status_t.STATUS_GOTO_ENTRANCE:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (path_.IsReached) {
						path_ = null;
						manager_.OnBossReachedEntrance(this);
					}
				}
				break;
			case Status_t.STATUS_ENTER:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					// ZIndexOffset drops to 0 only once, when x falls more than half a cell below
					// the path source; with source x 10 this happens below 9.5.
					if (ZIndexOffset > 0) {
						if (point.position.x < path_.Source.x - 0.5) {
							ZIndexOffset = 0;
						}
					}
					if (path_.IsReached) {
						path_ = null;
						manager_.OnBossReachedSomewhere(this);
					}
				}
				break;
			
			case Status_t.STATUS_SEARCH_SOMEWHERE:
				// The Task is polled until ProcessTask returns true, and then its Result becomes
				// the path.
				if (null != Task && ProcessTask()) {
					path_ = Task.Result as Path;
					Task = null;
					status_ = Status_t.STATUS_GOTO_SOMEWHERE;
				}
				break;
			
			case Status_t.STATUS_GOTO_SOMEWHERE:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (!isClosed_) {
						// The door closes once the boss leaves a one-cell box around the path
						// source; for source (5,3) that means x of 4 or less, y of 2 or less, or y
						// of 4 or more.
						if (point.position.x <= path_.Source.x - 1 || point.position.y <= path_.Source.y - 1 || point.position.y >= path_.Source.y + 1) {
							manager_.Map.Door.Close();
							Close();
						}
					}
					
					if (path_.IsReached) {
						path_ = null;
						manager_.OnBossReachedSomewhere(this);
					}
				}
				break;

			case Status_t.STATUS_WAIT:
				// The status stays WAIT here, so OnBossTimeouted is called again on every later
				// call until the manager gives a new order.
				interval_ -= delta;
				if (interval_ <= 0) {
					manager_.OnBossTimeouted(this);
				}
				break;

			case Status_t.STATUS_SEARCH_EXIT:
				if (null != Task && ProcessTask()) {
					path_ = Task.Result as Path;
					DebugUtils.Assert(null != path_, "path must not be null");
					Task = null;
					status_ = Status_t.STATUS_GOTO_EXIT;
				}
				break;
			
			case Status_t.STATUS_GOTO_EXIT:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (path_.IsReached) {
						path_ = null;
						// The status is reset before the callback, so a new order given inside
						// OnBossReachedExit is not overwritten.
						status_ = Status_t.STATUS_NOTHING;
						manager_.OnBossReachedExit(this);
					}
				}
				break;

			case Status_t.STATUS_OUT:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					// This mirrors ENTER: ZIndexOffset is set to 10000 once x passes half a cell
					// beyond the source.
					if (ZIndexOffset < 10000f) {
						if (point.position.x > path_.Source.x + 0.5) {
							ZIndexOffset = 10000;
						}
					}
					if (path_.IsReached) {
						path_ = null;
						status_ = Status_t.STATUS_NOTHING;
						manager_.OnBossExit(this);
					}
				}
				break;

			case Status_t.STATUS_SEARCH_FAR:
				if (null != Task && ProcessTask()) {
					path_ = Task.Result as Path;
					DebugUtils.Assert(null != path_, "path must not be null");
					Task = null;
					status_ = Status_t.STATUS_GOTO_FAR;
				}
				break;
			
			case Status_t.STATUS_GOTO_FAR:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (path_.IsReached) {
						path_ = null;
						status_ = Status_t.STATUS_NOTHING;
						manager_.OnBossReachedFar(this);
					}
				}
				break;
		}

		// The base update runs after the state step on every call, whatever the status.
		base.DoAction();
	}

	/// <summary>
	/// Remaining wait in milliseconds, counted down in STATUS_WAIT.
	/// </summary>
	private long interval_;

	/// <summary>
	/// True while this boss has no door left to close.
	/// </summary>
	private bool isClosed_;

	/// <summary>
	/// Current balloon, or null when none is shown.
	/// </summary>
	private Balloon balloon_;
}
