/*
 * Drives a customer ghost through queueing, entering, walking to a seat, waiting, eating and
 * leaving. Order methods set a path, a path-finding Task or a timer together with a status.
 * DoAction then advances one step per call by the server-time delta and reports each arrival,
 * timeout or finished meal to the GhostManager. The prev link keeps a customer in APPEAR from
 * walking closer than one cell behind the one ahead. Wait and eat durations come from server
 * settings and are scaled by SGUtils rates. Order, happy and angry balloons are taken from the
 * Reuse pool by name when available, otherwise loaded with SWFLoader, and RemoveBalloon returns
 * them to the pool.
 */
using UnityEngine;
public class Customer : Ghost {
	public bool IsWaiting {get;set;}
	public bool IsQueueing {get;set;}
	public Seat seat {get;set;}
	public Customer prev {get;set;}
	public Customer next {get;set;}
	public SlotItemRamen order {get;set;}
	public MapRamen ramen_;
	private long timeout_;
	private long timeoutInterval_;
	private long eatTime_;
	private long eatInterval_;
	private bool isClosed_;
	private Balloon balloon_; 
	private Sprite ramenSprite_;
	public Customer(GhostManager manager, Sprite sprite = null):base(manager,sprite) {
		// The server values are in seconds with defaults of 60 and 30; they are converted to
		// milliseconds, so 60 becomes 60000.
		timeout_ = (long)(StatusAccessor.Status.ServerStatus.GetInt("npc_get_angry_time", 60)) * 1000;
		eatTime_ = (long)(StatusAccessor.Status.ServerStatus.GetInt("npc_eat_time", 30)) * 1000;
	}

	public override void Destroy() {
		RemoveBalloon();
		base.Destroy();
	}

	public MapRamen ramen {
		get { return ramen_; }
		set 
		{
			ramen_ = value;
			if (null != ramen_) {
				// The eating animation is the first child of the first child of the bowl sprite;
				// if the second level is missing, ramenSprite_ ends up null and the eat frames are
				// skipped.
				ramenSprite_ = ramen_.Sprite.GetChildAt(0) as Sprite;
				if (null != ramenSprite_) {
					ramenSprite_ = ramenSprite_.GetChildAt(0) as Sprite;
				}
			}
		}
	}

	public void AddOrder() {
		RemoveBalloon();
		if (null != avatar && null != avatar.AccessoryBase) {
			// A pooled object is reattached to the avatar and handled as if it had just loaded.
			GameObject go = Reuse.GetObject("Order");
			if (null == go) {
				SWFLoader.InstantiateSync(avatar.AccessoryBase, manager_.customerOrder, OnOrderLoaded);
			} else {
				avatar.AccessoryBase.AddChild(go.GetComponent<Sprite>());
				OnOrderLoaded(true, go);
			}
		}
	}

	public void OnOrderLoaded(bool isSuccess, Object obj) {
		// This must run first because it creates balloon_, which the lines below use.
		OnBalloonLoaded(isSuccess, obj);
		if (isSuccess) {
			GameObject go = obj as GameObject;
			if (null != go) {
				// The name is the pool key, so after RemoveBalloon hands the object to Reuse, the
				// next AddOrder finds it.
				go.name = "Order";
				// RemoveBalloon destroys this component, so a pooled object does not collect
				// duplicates.
				balloon_.Sprite.gameObject.AddComponent<BalloonAction>();

				// The frame comes from the soup sub-category id, and only 1 to 6 is accepted: "4"
				// gives frame 4, "9" falls back to 1, and an unparsable id is logged and leaves 1.
				int ramen = 1;
				if (null != order) {
					try {
						ramen = int.Parse(order.SoupSubCategoryId);
						if (ramen < 1 || ramen > 6) {
							ramen = 1;
						}
					} catch {
						NetLog.Log.w("parse error");
					}
				}
				balloon_.Sprite.GotoAndStop(ramen);
			}
		}
	}

	public void AddHappy() {
		RemoveBalloon();
		if (null != avatar && null != avatar.AccessoryBase) {
			GameObject go = Reuse.GetObject("Happy");
			if (null == go) {
				SWFLoader.InstantiateSync(avatar.AccessoryBase, manager_.customerHappy, delegate(bool isSuccess, Object obj) {
					if (isSuccess) {
						(obj as GameObject).name = "Happy";
						OnBalloonLoaded(isSuccess, obj);
					}
				});
			} else {
				avatar.AccessoryBase.AddChild(go.GetComponent<Sprite>());
				OnBalloonLoaded(true, go);
			}
		}
	}

	public void AddAngry() {
		RemoveBalloon();
		if (null != avatar && null != avatar.AccessoryBase) {
			GameObject go = Reuse.GetObject("Angry");
			if (null == go) {
				SWFLoader.InstantiateSync(avatar.AccessoryBase, manager_.customerAngry, delegate(bool isSuccess, Object obj) {
					if (isSuccess) {
						(obj as GameObject).name = "Angry";
						OnBalloonLoaded(isSuccess, obj);
					}
				});
			} else {
				avatar.AccessoryBase.AddChild(go.GetComponent<Sprite>());
				OnBalloonLoaded(true, go);
			}
		}
	}

	public void OnBalloonLoaded(bool isSuccess, Object obj) {
		if (isSuccess) {
			GameObject go = obj as GameObject;
			Sprite bk = go.GetComponent<Sprite>();
			bk.X = 0;
			// The Sprite position and the transform are both set, 20 units below the top of the
			// customer sprite.
			bk.Y = Sprite.Height - 20;
			go.transform.localPosition = new Vector3(0, Sprite.Height - 20, go.transform.localPosition.z);
			
			balloon_ = new Balloon(this, bk, 0.1f);
			manager_.Map.AddObject(balloon_);
		}
	}

	public void RemoveBalloon() {
		if (null != balloon_) {
			BalloonAction balloonAction = balloon_.Sprite.gameObject.GetComponent<BalloonAction>();
			if (null != balloonAction) {
				// Dropping the order behaviour keeps the pooled object from carrying it into a
				// later happy or angry balloon.
				Object.Destroy(balloonAction);
			}
			manager_.Map.RemoveObject(balloon_);
			balloon_.Sprite.Remove(false, false);
			// The GameObject goes back to Reuse under its name for later AddOrder, AddHappy or
			// AddAngry calls.
			Reuse.AddObject(balloon_.Sprite.gameObject);
			balloon_ = null;
		}
	}

	public void Appear(Path path) {
		path_ = path;
		status_ = Status_t.STATUS_APPEAR;
	}

	public void StepForward() {
		path_ = new Path(Speed);
		path_.Add(new Field.Point(x, y));
		// Stepping forward is a two-point path one cell toward higher y.
		path_.Add(new Field.Point(x, y + 1));
		status_ = Status_t.STATUS_STEP_FORWARD;
	}

	public void GotoEntrance(Path path) {
		path_ = path;
		status_ = Status_t.STATUS_GOTO_ENTRANCE;
	}

	public void Enter() {
		path_ = new Path(Speed);
		path_.Add(new Field.Point(x, y));
		path_.Add(new Field.Point(x - 1, y));
		status_ = Status_t.STATUS_ENTER;
	}

	public void GotoTable(Task task) {
		Task = task;
		status_ = Status_t.STATUS_SEARCH_TABLE;
	}

	public void Eat() {
		// The meal length is the base eat time scaled by EatRate; if the rate were 0.5, 30000
		// would become 15000.
		eatInterval_ = (long)(eatTime_ * SGUtils.EatRate());
		SetAction("EAT");
		status_ = Status_t.STATUS_EAT;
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

	/// <summary>
	/// This repeats what GOTO_TABLE does on arrival, seating the customer without walking.
	/// </summary>
	public void Seat() {
		path_ = null;
		manager_.OnCustomerSeated(this);
		timeoutInterval_ = (long)(timeout_ * SGUtils.AngryRate());
		IsWaiting = true;
		status_ = Status_t.STATUS_WAIT;
	}

	public override void DoAction() {
		long epochMills = APIBase.GetEpochMillsAdjustServer();
		long delta = epochMills - lastTime_;
		lastTime_ = epochMills;
		
		switch (status_) {
			case Status_t.STATUS_NOTHING:
				break;
			case Status_t.STATUS_APPEAR:
				if (null != path_) {
					// The customer moves only if there is no one ahead or if the gap after this
					// step stays at least 1. With prev.y 5, y 3.5 and step 0.6, the gap is 0.9, so
					// the customer stands instead.
					if (null == prev || (null != prev && (prev.y - (y + path_.GetCurrentVelocity(delta))) >= 1)) {
						Path.Points point = path_.Next(delta);
						Walk(point.position, point.direction);
						if (path_.IsReached) {
							path_ = null;
							SetAction("STAND");
							// The end of APPEAR only marks the customer as queueing and goes idle;
							// the manager is not called.
							IsQueueing = true;
							status_ = Status_t.STATUS_NOTHING;
						}
					} else {
						SetAction("STAND");
					}
				}
				break;
			
			case Status_t.STATUS_STEP_FORWARD:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (path_.IsReached) {
						path_ = null;
						SetAction("STAND");
						status_ = Status_t.STATUS_NOTHING;
					}
				}
				break;

			case Status_t.STATUS_GOTO_ENTRANCE:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (path_.IsReached) {
						path_ = null;
						manager_.OnCustomerReachedEntrance(this);
					}
				}
				break;

			case Status_t.STATUS_ENTER:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (ZIndexOffset > 0) {
						if (point.position.x < path_.Source.x - 0.5) {
							ZIndexOffset = 0;
						}
					}
					if (path_.IsReached) {
						path_ = null;
						manager_.OnCustomerEntered(this);
					}
				}
				break;

			case Status_t.STATUS_SEARCH_TABLE:
				if (null != Task && ProcessTask()) {
					path_ = Task.Result as Path;
					Task = null;
					status_ = Status_t.STATUS_GOTO_TABLE;
				}
				break;

			case Status_t.STATUS_GOTO_TABLE:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					// isClosed_ starts false for a customer, so the first departure from the
					// one-cell box around the source closes the door, and nothing in this class
					// resets it.
					if (!isClosed_) {
						if (point.position.x <= path_.Source.x - 1 || point.position.y <= path_.Source.y - 1 || point.position.y >= path_.Source.y + 1) {
							manager_.Map.Door.Close();
							isClosed_ = true;
						}
					}
					
					if (path_.IsReached) {
						path_ = null;
						manager_.OnCustomerSeated(this);
						timeoutInterval_ = (long)(timeout_ * SGUtils.AngryRate());
						IsWaiting = true;
						status_ = Status_t.STATUS_WAIT;
					}
				}
				break;

			case Status_t.STATUS_WAIT:
				// The countdown runs only while IsWaiting is true. Once it expires,
				// OnCustomerTimeouted is called on every call until the status or IsWaiting
				// changes.
				if (IsWaiting) {
					timeoutInterval_ -= delta;
					if (timeoutInterval_ <= 0) {
						manager_.OnCustomerTimeouted(this);
					}
				}
				break;
			
			case Status_t.STATUS_EAT:
				eatInterval_ -= delta;
				if (eatInterval_ <= 0) {
					// The status stays EAT, so OnCustomerEated repeats until the manager gives a
					// new order.
					manager_.OnCustomerEated(this);
				} else {
					if (null != ramen_ && null != ramenSprite_) {
						// The frame shows how much of the meal is gone. With 10 total frames,
						// eatTime_ 30000 and 12000 left, it is floor(10 × 0.6) = 6.
						ramenSprite_.GotoAndStop(Mathf.FloorToInt((float)ramenSprite_.TotalFrames * (1 - (float)eatInterval_ / (float)eatTime_)));
					}
				}
				break;
			
			case Status_t.STATUS_SEARCH_EXIT:
				if (null != Task && ProcessTask()) {
					path_ = Task.Result as Path;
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
						status_ = Status_t.STATUS_NOTHING;
						manager_.OnCustomerReachedExit(this);
					}
				}
				break;

			case Status_t.STATUS_OUT:
				if (null != path_) {
					Path.Points point = path_.Next(delta);
					Walk(point.position, point.direction);
					if (ZIndexOffset < 10000f) {
						if (point.position.x > path_.Source.x + 0.5) {
							ZIndexOffset = 10000;
						}
					}
					if (path_.IsReached) {
						path_ = null;
						status_ = Status_t.STATUS_NOTHING;
						manager_.OnCustomerExit(this);
					}
				}
				break;

			case Status_t.STATUS_SEARCH_FAR:
				if (null != Task && ProcessTask()) {
					path_ = Task.Result as Path;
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
						manager_.OnCustomerReachedFar(this);
					}
				}
				break;
		}

		// The base update runs after the state step on every call.
		base.DoAction();
	}
}
