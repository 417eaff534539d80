/*
 * Runs a ramen-shop scene of animated characters: a chef, workers, customers and an optional boss,
 * placed on the map given through the Map property. Setting Map builds a floor grid, then asks the
 * avatar builder to load each character; the prepared callbacks create the character objects, add
 * them to the map and count down until IsReady is set. OnEnterFrame advances server-clock timers
 * that spawn customers and deliver orders, runs each character's DoAction and removes dead
 * customers and the boss. The public On... handlers each take a character at one stage and give it
 * a path for the next: queue, entrance, seat, order, delivery, eating, exit and off screen. Seated
 * customers wait in orders_, and the isCounterInUse flag lets only one bowl sit on the counter at
 * a time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetLog;


/// <summary>
/// 幽霊管理.
/// </summary>
public class GhostManager : MonoBehaviour
{
	//####################################################################
	/// <summary>
	/// 最大客数.
	/// </summary>
	private const int MaxCustomer = 3;

	/// <summary>
	/// 通知名：ラーメン販売.
	/// </summary>
	public const string OnRamenSold = "OnRamenSold";

	/// <summary>
	/// 通知名：ボスクリック.
	/// </summary>
	public const string OnBossClicked = "OnBossClicked";
	
	/// <summary>
	/// 通知名：すれ違い準備.
	/// </summary>
	public const string OnAIReady = "OnAIReady";

	/// <summary>
	/// 通知名：おかみさんの手伝い有効化.
	/// </summary>
	public const string HelpEnabled = "OnHelpEnabled";

	/// <summary>
	/// 通知名：おかみさんの手伝い無効化.
	/// </summary>
	public const string HelpDisabled = "OnHelpDisabled";
	
	//####################################################################
	/// <summary>
	/// 労働汗エフェクト.
	/// </summary>
	public GameObject laborSweat;

	/// <summary>
	/// 労働ラーメンエフェクト.
	/// </summary>
	public GameObject laborRamen;

	/// <summary>
	/// ハッピー感情エフェクト.
	/// </summary>
	public GameObject customerHappy;
	
	/// <summary>
	/// アングリー感情エフェクト.
	/// </summary>
	public GameObject customerAngry;
	
	/// <summary>
	/// オーダエフェクト.
	/// </summary>
	public GameObject customerOrder;

	/// <summary>
	/// 時期尚早エフェクト.
	/// </summary>
	public GameObject bossBaloon;
	
	/// <summary>
	/// 販売ポップアップ.
	/// </summary>
	public GameObject soldPopup;
	

	/// <summary>
	/// 影.
	/// </summary>
	public GameObject shadow;

	/// <summary>
	/// マップ.
	/// </summary>
	private Map map_;

	/// <summary>
	/// フィールド.
	/// </summary>
	private Field field_;

	/// <summary>
	/// キュー.
	/// </summary>
	private List<Customer> queues_;

	/// <summary>
	/// オーダー.
	/// </summary>
	private List<Customer> orders_;

	/// <summary>
	/// 労働者.
	/// </summary>
	private List<Labor> labors_;

	/// <summary>
	/// 客.
	/// </summary>
	private List<Customer> customers_;

	/// <summary>
	/// 店主.
	/// </summary>
	private Ghost chef_;

	/// <summary>
	/// ボス.
	/// </summary>
	private Boss boss_;

	/// <summary>
	/// すれ違い出現可能状態にあるか.
	/// </summary>
	public bool IsReady
	{
		// Set to true only in OnPrepared, once the chef exists, no worker loads are pending and,
		// where required, the boss exists; initialize and finalize set it back to false.
		get;
		private set;
	}

	/// <summary>
	/// 前回判定日時.
	/// </summary>
	private long lastTime_;

	/// <summary>
	/// 配達間隔.
	/// </summary>
	private long deliveryInterval_;

	/// <summary>
	/// 客間隔.
	/// </summary>
	private long customerInterval_;

	/// <summary>
	/// ポーズか.
	/// </summary>
	public bool paused_;

	/// <summary>
	/// 労働 on prepared.
	/// </summary>
	private int laborCount_;

	/// <summary>
	/// カウンタ利用中.
	/// </summary>
	private bool isCounterInUse = false;
	
	/// <summary>
	/// ボスクリック位置.
	/// </summary>
	private Vector3 bossClicked_;
	
	/// <summary>
	/// デリバリを許可するか.
	/// </summary>
	private bool doDelivery_ = false;

	/// <summary>
	/// Read only by GetRamen in the tutorial: the first call clears it and runs the weighted
	/// choice, and every later tutorial call returns ramen slot 1 directly. Nothing sets it back to
	/// true.
	/// </summary>
	private bool isFirst_ = true;

	//####################################################################
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		// Subscribes to three notification names that match the public methods OnBossShown,
		// OnBossHidden and OnHelped below.
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBossShown");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnBossHidden");
		NotificationCenter.DefaultCenter.AddObserver(this, "OnHelped");
	}
	
	/// <summary>
	/// Gets or sets the map.
	/// </summary>
	/// <value>The map.</value>
	public Map Map
	{
		get
		{
			return map_;
		}
		set
		{
			// Posted before map_ is replaced and before initialize runs, so observers receive it
			// while map_ still holds the previous map.
			NotificationCenter.DefaultCenter.PostNotification(this, OnAIReady);
			
			map_ = value;
			
			// Needs a non-null map: initialize reads map_.mapData and map_.Root without checking
			// for null.
			initialize();
		}
	}
	
	
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	private void OnApplicationPause(bool pause)
	{
		// Unity sends this when the application is suspended or resumed; it is forwarded to the
		// public pause handlers.
		if (pause) {
			OnPause();
		} else {
			OnResume();
		}
    }
	

	/// <summary>
	/// Raises the pause event.
	/// </summary>
	public void OnPause()
	{
		// While set, OnEnterFrame returns at once, so no timer or character action advances.
		paused_ = true;
	}
	
	/// <summary>
	/// Raises the resume event.
	/// </summary>
	public void OnResume()
	{
		// Moving lastTime_ to now keeps the paused time out of the next frame's diffTime;
		// otherwise every countdown would drop by the whole pause length in one frame.
		long now = APIBase.GetEpochMillsAdjustServer();
		lastTime_ = now;
		// The lists are null after finalize, so each one is checked.
		if (labors_ != null) {
			foreach (Labor labor in labors_) {
				labor.OnResume();
			}
		}
		if (customers_ != null) {
			foreach (Customer customer in customers_) {
				customer.OnResume();
			}
		}
		if (boss_ != null) {
			boss_.OnResume();
		}
		
		// Cleared only after every character has been resumed.
		paused_ = false;
	}
	
	/// <summary>
	/// Changes all.
	/// </summary>
	public void ChangeAll()
	{
		// Rebuilds everything from current status data: finalize nulls the lists and removes
		// characters, and initialize recreates them.
		finalize();

		initialize();
	}
	

	/// <summary>
	/// Initialize this instance.
	/// </summary>
	private void initialize()
	{
		// Effect prefabs are registered with Reuse under pool names only for the player's own
		// shop.
		if (map_ != null && map_.isMyShop == true) {
			Reuse.Prepare(map_.ramen, "MapRamen", 5);
			Reuse.Prepare(customerOrder, "Order", 5);
			Reuse.Prepare(customerHappy, "Happy", 5);
			Reuse.Prepare(customerAngry, "Angry", 5);
			Reuse.Prepare(soldPopup, "SoldPopup", 2);
			Reuse.Prepare(shadow, "Shadow", 10);
		}

		// Stays false until the asynchronous loads started below reach OnPrepared.
		IsReady = false;

		// Every position and path used later comes from this grid, so it must exist before any
		// character callback runs.
		field_ = new Field(
			map_.mapData.FloorData
		);
		
		lastTime_ = APIBase.GetEpochMillsAdjustServer();
		
		chef_ = null;
		boss_ = null;
		// Must come before ChangeLabor, which calls orders_.Clear and labors_.Clear without null
		// checks.
		labors_ = new List<Labor>();
		customers_ = new List<Customer>();
		queues_ = new List<Customer>();
		orders_ = new List<Customer>();
		
		// A customer interval of zero lets the first frame spawn a customer at once if the queue
		// is below its limit.
		deliveryInterval_ = GetDeliveryInterval();
		customerInterval_ = 0;

		isCounterInUse = false;

		// Both start avatar loads; ChangeLabor also sets laborCount_ to the number of workers
		// requested, which OnPrepared counts down.
		ChangeChef();
		ChangeLabor();
		
		// The boss loads only for the player's own shop when BossEnable and IsEncount are both
		// true; the same three conditions make OnPrepared wait for boss_.
		BossStatus boss = StatusAccessor.Status.BossStatus;
		Sprite sprite = null;
		if (map_.isMyShop == true &&
			boss.BossEnable == true &&
			boss.IsEncount == true) {
			sprite = Sprite.Create(map_.Root, "boss");
			AvatarBuilder.GetBossAvatar
			(sprite, boss.GetResourceName(), 
				OnBossPrepared, 1.0f, 0);
		}
		
		// Pre-seeds customers for a friend's shop or the tutorial, but only when the player's own
		// ramen slot has ramen; OnCustomerPreparedEx seats each one at once.
		if (
			map_.isMyShop == false ||
			V2Tutorial.IsTutorial == true
		) {
			if (StatusAccessor.Status.MyStatus.RamenSlot.HasRamen() == true)
			{
				string url;
				// Two customers outside the tutorial, one inside it.
				for (int i = 0, imax = (!V2Tutorial.IsTutorial ? 2 : 1); i < imax; i++) {
					sprite = Sprite.Create(map_.Root, "customer");
					string customerId = AvatarBuilder.GetRandomCustomerId(map_.isMyShop);
					url = URLs.GetCustomrURL(customerId);
					Avatar avatar = AvatarBuilder.GetCustomerAvatar(
						sprite,
						url,
						OnCustomerPreparedEx
					);
					if (avatar != null) {
						avatar.data.Add("target", sprite);
					}
				}
			}
		}

		// Cleared so a tutorial delivery request from before the rebuild does not carry over.
		doDelivery_ = false;
	}
	
	/// <summary>
	/// Finalize this instance.
	/// </summary>
	private void finalize()
	{
		// Each customer's table bowl is removed from the map before the customer, so no bowl stays
		// on a table whose customer is gone.
		IsReady = false;

		orders_ = null;

		queues_ = null;

		if (customers_ != null) {
			// Walks backwards because RemoveCustomer removes the item from customers_; a forward
			// walk would skip the entry after each removal.
			for (int i = customers_.Count - 1; 0 <= i; i--) {
				Customer customer = customers_[i];
				if (customer.seat != null && customer.seat.table != null) {
					Field.Point point = customer.seat.table.Position;
					map_.RemoveRamen(point.x, point.y);
				}
				RemoveCustomer(customer);
			}
			customers_ = null;
		}

		if (labors_ != null) {
			for (int i = labors_.Count - 1; 0 <= i; i--) {
				RemoveLabor(labors_[i]);
			}
			labors_ = null;
		}

		// The chef and the boss are not in lists, so each is removed and nulled by hand.
		if (chef_ != null) {
			RemoveChef(chef_);
			chef_ = null;
		}

		if (boss_ != null) {
			RemoveBoss(boss_);
			boss_ = null;
		}
	}
	

	/// <summary>
	/// Destroy this instance.
	/// </summary>
	public void Destroy()
	{
		// Public entry for teardown; unlike ChangeAll it does not rebuild.
		finalize();
	}


	/// <summary>
	/// Changes the chef.
	/// </summary>
	public void ChangeChef()
	{
		// Replaces the chef: the parts list comes from the player's status in their own shop and
		// from the friend's status otherwise.
		if (chef_ != null) {
			RemoveChef(chef_);
			chef_ = null;
		}
		List<string> paths;
		if (map_.isMyShop == true) {
			paths = StatusAccessor.Status.MyStatus.AvatarParts;
		} else {
			paths = StatusAccessor.Status.FriendStatus.AvatarParts;
		}
		Sprite sprite = Sprite.Create(map_.Root, "chef");
		Avatar avatar = AvatarBuilder.GetMasterAvatar(sprite, paths, OnChefPrepared);
		// OnChefPrepared's failure path reads "target" to reuse this sprite for a default avatar.
		avatar.data.Add("target", sprite);
	}
	
	/// <summary>
	/// Changes the labor.
	/// </summary>
	public void ChangeLabor()
	{
		// Pending orders are dropped before the workers are removed.
		orders_.Clear();
		if (labors_ != null) {
			for (int i = labors_.Count - 1; 0 <= i; i--) {
				RemoveLabor(labors_[i]);
			}
		}
		labors_.Clear();

		LaborWorkSlot laborWorkSlot;
		if (map_.isMyShop == true) {
			laborWorkSlot = StatusAccessor.Status.MyStatus.LaborWorkSlot;
		} else {
			laborWorkSlot = StatusAccessor.Status.FriendStatus.LaborWorkSlot;
		}
		
		// Counts outstanding worker loads: one per slot here, one less per prepared Labor in
		// OnPrepared. With no slots it stays 0, so OnPrepared does not wait for workers.
		laborCount_ = 0;
		{
			Avatar avatar;
			Sprite sprite;
			SlotItemLaborWork itemLaborWork;
			int i = 0;
			int n = laborWorkSlot.Count;
			for ( ; i < n; i++) {
				itemLaborWork = laborWorkSlot[i];
				sprite = Sprite.Create(map_.Root, "labor" + i);
				avatar = AvatarBuilder.GetLaborAvatar(
					sprite, 
					itemLaborWork.ItemId,
					OnLaborPrepared
				);

				// These values come back in OnLaborPrepared through unboxing casts to int and
				// float; unboxing needs the exact boxed type, so the slot properties must have
				// those types.
				avatar.data.Add("index", i);
				avatar.data.Add("speed", itemLaborWork.Speed);
				avatar.data.Add("offsetX", itemLaborWork.Labor.OffsetX);
				avatar.data.Add("offsetY", itemLaborWork.Labor.OffsetY);
				avatar.data.Add("scale", itemLaborWork.Labor.Scale);
				avatar.data.Add("target", sprite);

				laborCount_++;
			}
		}
	}
	

	/// <summary>
	/// 店主準備ができたとき.
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="isSuccess"></param>
	public void OnChefPrepared(Avatar avatar, bool isSuccess)
	{
		// On failure the sprite's children are cleared and a default avatar is requested with this
		// same callback; OnPrepared is skipped, so chef_ stays null until a load succeeds.
		if (isSuccess == false) {
			Sprite sprite = avatar.data.ContainsKey("target") ? avatar.data["target"] as Sprite : null;
			if (sprite != null) {
				sprite.RemoveAllChildren(true, true);
				AvatarBuilder.GetDefaultAvatar(
					sprite,
					OnChefPrepared
				);
			}
			return;
		}
		avatar.Margin = -5;

		// The chef stands at the field's chef cell facing the field's chef direction, cooking,
		// before OnPrepared checks readiness.
		Field.Point position = field_.ChefPosition;

		chef_ = new Ghost(this);
		chef_.avatar = avatar;
		chef_.AddShadow(map_);
		chef_.SetPosition(position.x, position.y, true);
		chef_.SetDirection(field_.ChefDirection, true);
		chef_.SetAction("COOK");
		
		map_.AddObject(chef_);

		OnPrepared(chef_);
	}
	
	/// <summary>
	/// 労働者準備ができたとき.
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="isSuccess"></param>
	public void OnLaborPrepared(Avatar avatar, bool isSuccess)
	{
		if (isSuccess == false) {
			Sprite sprite = avatar.data.ContainsKey("target") ? avatar.data["target"] as Sprite : null;
			if (sprite != null) {
				sprite.RemoveAllChildren(true, true);
				AvatarBuilder.GetDefaultAvatar(
					sprite,
					OnLaborPrepared
				);
			}
			return;
		}
		avatar.Margin = -5;
		
		// Keys absent from avatar.data leave the Labor's own defaults in place.
		Labor labor = new Labor(this);
		if (avatar.data.ContainsKey("speed")) {
			labor.Speed = (float)avatar.data["speed"];
		}
		if (avatar.data.ContainsKey("index")) {
			labor.Index = (int)avatar.data["index"];
		}
		if (avatar.data.ContainsKey("offsetX")) {
			labor.OffsetX = (float)avatar.data["offsetX"];
		}
		if (avatar.data.ContainsKey("offsetY")) {
			// The offset is stored negated: a slot OffsetY of 3 becomes a Labor OffsetY of -3.
			labor.OffsetY = -(float)avatar.data["offsetY"];
		}
		if (avatar.data.ContainsKey("scale")) {
			avatar.Scale = (float)avatar.data["scale"];
		}
		labor.avatar = avatar;
		labor.AddSweat();
		labor.AddRamen();
		labor.AddShadow(map_);

		// Each worker starts on a random reachable cell and gets a wandering path before it joins
		// labors_.
		Field.Point position = field_.GetReachablePoint();
		labor.SetPosition(
			position.x, 
			position.y,
			false
		);
		OnLaborReachedSomewhere(labor);
		
		AddLabor(labor);
		
		OnPrepared(labor);
	}

	/// <summary>
	/// 客準備ができたとき.
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="isSuccess"></param>
	private void OnCustomerPrepared(Avatar avatar, bool isSuccess)
	{
		// The same failure fallback as the chef and workers: a default avatar with this callback,
		// and no customer is added.
		if (isSuccess == false) {
			Sprite sprite = avatar.data.ContainsKey("target") ? avatar.data["target"] as Sprite : null;
			if (sprite != null) {
				sprite.RemoveAllChildren(true, true);
				AvatarBuilder.GetDefaultAvatar(
					sprite,
					OnCustomerPrepared
				);
			}
			return;
		}

		Customer customer = null;

		avatar.Margin = -5;

		customer = new Customer(this);
		customer.avatar = avatar;
		// The large offset is reset to 0 only in OnCustomerPreparedEx when a customer is seated
		// directly.
		customer.ZIndexOffset = 10000;
		customer.AddShadow(map_);

		// Customers appear two columns right of the door.
		Field.Point position = field_.DoorPosition;
		position.x += 2;
		AddCustomer(customer);
		// The ramen chosen here only decides between queueing and walking past; it is not kept,
		// and the actual order is chosen again in OnCustomerSeated with passing disallowed.
		if (GetRamen(true) != null) {
			// Each queued customer starts one row further up: with the door at (4,5) and two
			// already queued, the start is (6,-7) and the path covers rows -7 to 4, one row short
			// of the door row.
			customer.SetPosition(position.x, position.y - 10 - queues_.Count, false);
			customer.SetDirection(1, false);
			Path path = new Path(customer.Speed);
			for (int i = Mathf.RoundToInt(customer.y), imax = position.y; i < imax; i++) {
				path.Add(
					new Field.Point(customer.x, i)
				);
			}
			// The link to the previous queued customer is cleared again in CustomerEnter when that
			// customer leaves the queue.
			if (0 < queues_.Count) {
				customer.prev = queues_[queues_.Count - 1];
			}
			customer.Appear(path);
			queues_.Add(customer);
		}
		else
		{
			// A customer who passes walks one column further right, down to field height plus 10
			// rows, and the spawn timer restarts.
			customer.SetPosition(position.x + 1, position.y - 10 - queues_.Count, false);
			customer.SetDirection(1, false);
			Path path = new Path(customer.Speed);
			for (int i = Mathf.RoundToInt(customer.y), imax = field_.Height + 10; i < imax; i++) {
				path.Add(
					new Field.Point(customer.x, i)
				);
			}
			customer.GotoFar(path);
			customerInterval_ = GetCustomerInterval();
		}
	}

	/// <summary>
	/// 客が現れたとき 暫定処置
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="isSuccess"></param>
	private void OnCustomerPreparedEx(Avatar avatar, bool isSuccess)
	{
		// 一人流して、最前列に着席させる
		int customerTotal = customers_.Count;
		// The customer count is compared afterwards because OnCustomerPrepared adds nobody on its
		// failure path.
		OnCustomerPrepared(avatar,isSuccess);
		Seat seat = field_.GetEmptySeat();
		// Only a customer who actually joined the queue is seated, and only if a free seat and a
		// non-pass ramen exist.
		if (customers_.Count > customerTotal &&
		    seat != null &&
		    GetRamen(false) != null &&
		    0 < queues_.Count) {
			// The newest queued customer is the one just added; it is removed from the queue and
			// placed straight on the seat instead of walking in.
			Customer customer = queues_[queues_.Count - 1];
			queues_.Remove(customer);
			
			seat.IsFull = true;
			customer.seat = seat;
			Field.Point point = field_.Index2Point(seat.Index);
			customer.SetPosition(point.x, point.y, false);
			customer.ZIndexOffset = 0;
			customer.Seat();
		}
	}

	/// <summary>
	/// Raises the boss shown event.
	/// </summary>
	/// <param name="notification">Notification.</param>
	public void OnBossShown(NotificationCenter.Notification notification)
	{
		// The optional "levelup" flag is passed to GetResourceName.
		Dictionary<string, object> info = notification.data;

		Avatar avatar;
		string resource;
		bool levelup = false;
		if(info != null && info.ContainsKey("levelup")) {
			levelup = (bool)info["levelup"];
		}
		BossStatus boss = StatusAccessor.Status.BossStatus;
		// Returns before any change, so a current boss stays if the boss is disabled or not
		// encountered.
		if (boss.BossEnable == false || boss.IsEncount == false) {
			return;
		}
		
		// RemoveBoss accepts null, so this also runs when no boss exists yet.
		RemoveBoss(boss_);

		Sprite sprite = Sprite.Create(map_.Root, "boss");
		resource = boss.GetResourceName(null, null, levelup);
		// An empty resource name falls back to the fixed resource "1_0".
		if(string.IsNullOrEmpty(resource) == false) 
		{
			avatar = AvatarBuilder.GetBossAvatar(
				sprite,
				resource,
				OnBossPrepared,
				1f, 0
			);
		} else {
			avatar = AvatarBuilder.GetBossAvatar(
				sprite,
				"1_0",
				OnBossPrepared,
				1f, 0
			);
		}
		// Makes OnBossPrepared walk the boss in from the door instead of placing it on a random
		// cell.
		avatar.data.Add("isAppear", true);
	}
	
	/// <summary>
	/// ボス消滅.
	/// </summary>
	public void OnBossHidden()
	{
		// A completed boss ignores clicks and heads for the exit the next time
		// OnBossReachedSomewhere runs.
		if (boss_ != null) {
			boss_.IsCompleted = true;
			boss_.RemoveBalloon();
		}
	}

	/// <summary>
	/// Called when on boss click.
	/// </summary>
	/// <param name="isPress">If set to <c>true</c> is press.</param>
	/// <param name="sprite">Sprite.</param>
	private void OnBossClick(bool isPress, Sprite sprite)
	{
		// Press stores the mouse position; release posts OnBossClicked only if the pointer moved
		// less than 20 pixels, so a drag is not a click.
		if (boss_ == null) {
			return;
		}
		if (boss_.IsCompleted == true) {
			return;
		}
		
		if (isPress == true) {
			bossClicked_ = Input.mousePosition;
		} else {
			// Press at (100,100) and release at (112,109) gives 15, a click; release at (130,100)
			// gives 30 and is ignored.
			float dist = (Vector3.Distance(bossClicked_, Input.mousePosition));
			if (dist < 20.0f) {	// 誤差を吸収する
				NotificationCenter.DefaultCenter.PostNotification(null, OnBossClicked);
			}
		}
	}
	
	/// <summary>
	/// ボス準備ができたとき.
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="isSuccess"></param>
	private void OnBossPrepared(Avatar avatar, bool isSuccess)
	{
		// Unlike the chef and workers there is no default fallback; a failed load leaves boss_
		// unset.
		if (isSuccess == false) {
			return;
		}
		avatar.Margin = -5;

		boss_ = new Boss(this);
		boss_.avatar = avatar;
		boss_.avatar.Scale = 1.4f;
		boss_.AddCollider();
		boss_.AddBalloon();
		boss_.AddShadow(map_, 1.4f);
		boss_.Sprite.OnClick = OnBossClick;

		Field.Point position;
		Path path;
		bool isAppear = false;
		// With the door at (4,5) the boss starts at (6,4); the path runs from row 4 to row 5
		// exclusive, so it holds only that cell, and OnBossAppeared then walks it to the door.
		if (avatar.data.ContainsKey("isAppear")) {
			isAppear = (bool)avatar.data["isAppear"];
		}
		if (isAppear == true) {
			position = field_.DoorPosition;
			boss_.ZIndexOffset = 10000;
			boss_.SetPosition(position.x + 2, position.y - 1, false);
			boss_.SetDirection(1, false);
			path = new Path(boss_.Speed);
			for (int i = Mathf.RoundToInt(boss_.y), imax = position.y; i < imax; i++) {
				path.Add(
					new Field.Point(boss_.x, i)
				);
			}
			boss_.Appear(path);
		} else {
			// Without the flag the boss starts on a random cell and chooses wander or wait at
			// once.
			position = field_.GetReachablePoint();
			boss_.ZIndexOffset = 0;
			boss_.SetPosition(position.x, position.y, false);
			boss_.SetDirection(1, false);
			OnBossReachedSomewhere(boss_);
		}

		map_.AddObject(boss_);
		
		OnPrepared(boss_);
	}
	
	/// <summary>
	/// 準備ができたとき.
	/// </summary>
	private void OnPrepared(Ghost ghost = null)
	{
		// Called after the chef, each worker and the boss are built; it sets IsReady only once
		// every required character exists.
		BossStatus boss = StatusAccessor.Status.BossStatus;

		// The worker count drops before the early return, so it stays correct even after IsReady
		// is set.
		if (ghost is Labor) {
			laborCount_--;
		}
		if (IsReady == true ||
			(chef_ == null ||
				laborCount_ > 0 ||
				(map_.isMyShop == true &&
				boss.BossEnable == true &&
				boss.IsEncount == true &&
				(boss_ == null)
				))) {
			return;
		}

		try {
			// Sorting by Index keeps labors_ in slot order whatever order the load callbacks
			// arrived in.
			if (1 < labors_.Count) {
				labors_.Sort(
					(Labor a, Labor b) => {
						return a.Index.CompareTo(b.Index);
					}
				);
			}
		} catch (Exception e) {
			Log.w("GhostManager.OnPrepared " + e);
		}

		IsReady = true;
	}
	
	/// <summary>
	/// デリバリ.
	/// </summary>
	public void DoDelivery()
	{
		// Only the tutorial delivers through this method.
		if (V2Tutorial.IsTutorial == false) {
			// チュートリアル以外では別の経路でデリバリされる
			return;
		}
		// The flag stays set after this direct delivery, so the frame timer may deliver once more
		// when it next runs out, and it clears the flag then.
		doDelivery_ = true;
		Delivery();
	}

	/// <summary>
	/// フレームWork.
	/// </summary>
	public void OnEnterFrame()
	{
		// Each step of the frame runs inside one try block: an exception is logged and the rest of
		// that frame is skipped.
		try {
			// ポーズ中の処理はスキップ
			if(paused_ == true) {
				return;
			}
			
			// diffTime is the server-adjusted milliseconds since the last frame, or since resume
			// or initialize.
			long now = APIBase.GetEpochMillsAdjustServer();
			long diffTime = now - lastTime_;
			lastTime_ = now;
			
			CustomerEnter();
			
			if (orders_ != null) {
				if (0 < orders_.Count) {
					if (isCounterInUse == false) {
						// Counts down only while an order waits and the counter is free; with
						// 12000 ms left and 16 ms frames, delivery comes about 750 frames later.
						deliveryInterval_ -= diffTime;
						if (deliveryInterval_ <= 0) {
							// In the tutorial the interval is not reset without a request, so a
							// later DoDelivery is served on the first frame it is set.
							if (V2Tutorial.IsTutorial == false || doDelivery_ == true) {
								Delivery();
								deliveryInterval_ = GetDeliveryInterval();
								doDelivery_ = false;
							}
						}
					}
				}
			}
			
			// 労働の更新
			if (labors_ != null) {
				foreach (Labor labor in labors_) {
					labor.DoAction();
				}
			}
			
			// 客の更新
			if (customers_ != null) {
				foreach (Customer customer in customers_) {
					customer.DoAction();
				}
			}
			
			// ボスの更新
			if (boss_ != null) {
				boss_.DoAction();
			}
			
			// 店主の更新
			if (chef_ != null) {
				chef_.DoAction();
			}
			
			// 消去済みの客の抹殺
			if (customers_ != null) {
				// Removal comes after every DoAction, walking backwards because RemoveCustomer
				// shrinks the list.
				for (int i = customers_.Count - 1; 0 <= i; i--) {
					Customer customer = customers_[i];
					if (customer.IsDead == true) {
						RemoveCustomer(customer);
					}
				}
			}
			
			// 消去済みのボスの抹殺
			if (boss_ != null && boss_.IsDead == true) {
				RemoveBoss(boss_);
			}
			
			//客の発生管理
			customerInterval_ -= diffTime;
			// The queue limit is max(min(3, stocked ramen), 1): 0 bowls gives 1, 2 gives 2, 10
			// gives 3. The timer keeps going negative while the queue is full, so a spawn comes on
			// the first frame a place frees.
			if (customerInterval_ <= 0 &&
				queues_ != null	&&
				queues_.Count < Mathf.Max(Mathf.Min(MaxCustomer, RamenCount()),1)) {
				string url;
				Sprite sprite = Sprite.Create(map_.Root, "customer");
				string customerId = AvatarBuilder.GetRandomCustomerId(map_.isMyShop);
				url = URLs.GetCustomrURL(customerId);
				Avatar avatar = AvatarBuilder.GetCustomerAvatar(
					sprite,
					url,
					OnCustomerPrepared
				);
				if (avatar != null) {
					avatar.data.Add("target", sprite);
				}
				customerInterval_ = GetCustomerInterval();
			}
		} catch (Exception e) {
			Log.w("GhostManager.OnEnterFrame " + e);
		}
	}

	/// <summary>
	/// ラーメンが売れた.
	/// </summary>
	/// <param name="ramen"></param>
	private void RamenSold(SlotItemRamen ramen)
	{
		// Observers receive the sold ramen under "order" in the notification data.
		Dictionary<string, object> info = new Dictionary<string, object>();
		info.Add("order", ramen);
		NotificationCenter.DefaultCenter.PostNotification(null, OnRamenSold, info);

		// The popup appears above the chef's cell, raised by the chef sprite's height, showing the
		// sell price and sales bonus.
		Field.Point position = field_.ChefPosition;
		Vector2 point = MapPreview.Grid2Position(position.x, position.y, 0);
		SoldPopup.Show(
			map_.gameObject,
			soldPopup,
			point.x, 
			point.y + chef_.Sprite.Height,
			true,
			ramen.SellPrice, 
			delegate() {
				// Shown when the first popup completes; it reads chef_ at that time, so the chef
				// must still exist.
				SoldPopup.Show(
					map_.gameObject,
					soldPopup,
					point.x, 
					point.y + chef_.Sprite.Height, 
					false,
					ramen.Exp,
					null,
					ramen.ExpBonus
				);
			},
			ramen.SalesBonus
		);
	}
	
	/// <summary>
	/// 客が座席を目指す.
	/// </summary>
	public void CustomerEnter()
	{
		// Moves the queue head toward a seat; the tutorial seats customers through
		// OnCustomerPreparedEx instead.
		if (V2Tutorial.IsTutorial == true) {
			return;
		}
		if (queues_ == null || queues_.Count == 0) {
			return;
		}
		
		Seat seat;
		Customer customer = queues_[0];
		seat = field_.GetEmptySeat();
		
		// The head leaves only when a seat is free and it is queueing and not in an action.
		if (seat != null && customer.IsQueueing == true && customer.IsAction == false) {
			// Adds a second to the spawn timer each time a customer leaves the queue.
			customerInterval_ += 1000;
			queues_.RemoveAt(0);
			// Passing is disallowed here, so null means no usable ramen; the seat is reserved only
			// when there is one.
			if (GetRamen(false) != null) {
				seat.IsFull = true;
				customer.seat = seat;
				if (0 < queues_.Count) {
					queues_[0].prev = null;
				}
				// From (6,4) the path is (6,4), (6,5), (5,5): one row down, then one column toward
				// the door.
				Path path = new Path(customer.Speed);
				path.Add(
					new Field.Point(customer.x,     customer.y    )
				);
				path.Add(
					new Field.Point(customer.x,     customer.y + 1)
				);
				path.Add(
					new Field.Point(customer.x - 1, customer.y + 1)
				);
				customer.GotoEntrance(path);
			} else {
				// With no ramen the customer walks off screen and no seat is reserved.
				Path path = new Path(customer.Speed);
				for (int i = Mathf.RoundToInt(customer.y), imax = field_.Height + 10; i < imax; i++) {
					path.Add(
						new Field.Point(customer.x, i)
					);
				}
				customer.GotoFar(path);
			}
		}
	}
	
	/// <summary>
	/// 客を追加.
	/// </summary>
	/// <param name="customer"></param>
	/// <returns></returns>
	private Customer AddCustomer(Customer customer)
	{
		customers_.Add(customer);
		map_.AddObject(customer);
		return customer;
	}

	/// <summary>
	/// 客を除去.
	/// </summary>
	/// <param name="customer"></param>
	private void RemoveCustomer(Customer customer)
	{
		// The list and the map are separate: a customer is removed from both, with its shadow as
		// its own map object, then destroyed.
		if (customers_.Contains(customer)) {
			customers_.Remove(customer);
		}
		map_.RemoveObject(customer);
		map_.RemoveObject(customer.Shadow);
		customer.Destroy();
	}

	/// <summary>
	/// 労働者を追加.
	/// </summary>
	/// <param name="labor"></param>
	/// <returns></returns>
	private Labor AddLabor(Labor labor)
	{
		labors_.Add(labor);
		map_.AddObject(labor);
		return labor;
	}
	
	/// <summary>
	/// 労働者を除去.
	/// </summary>
	/// <param name="labor"></param>
	private void RemoveLabor(Labor labor)
	{
		if (labors_.Contains(labor)) {
			labors_.Remove(labor);
		}
		map_.RemoveObject(labor);
		map_.RemoveObject(labor.Shadow);
		labor.Destroy();
	}
	
	/// <summary>
	/// 店主を除去.
	/// </summary>
	/// <param name="chef"></param>
	private void RemoveChef(Ghost chef)
	{
		map_.RemoveObject(chef);
		map_.RemoveObject(chef.Shadow);
		chef.Destroy();
	}

	/// <summary>
	/// 空いている労働者がいるかどうか.
	/// </summary>
	/// <returns></returns>
	private bool HasFreeLabor()
	{
		// Returns false for an empty list, which is why callers also test labors_.Count == 0.
		foreach (Labor labor in labors_) {
			if (labor.IsBusy == false) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 空いている労働者のリストを返す.
	/// </summary>
	/// <returns></returns>
	private List<Labor> GetFreeLabors()
	{
		List<Labor> labors = new List<Labor>();
		foreach (Labor labor in labors_) {
			if (labor.IsBusy == false) {
				labors.Add(labor);
			}
		}
		return labors;
	}

	/// <summary>
	/// 空いている労働者を返す.
	/// </summary>
	/// <returns></returns>
	private Labor GetFreeLabor()
	{
		// Picks the idle worker with the least travel time to the counter, or null if none is
		// idle.
		float length = float.MaxValue;
		Labor the = null;

		foreach (Labor labor in labors_) {
			if (labor.IsBusy == false) {
				SearchPath path = CreatePath(labor, field_.CounterIndex);
				// Each search runs to completion at once, one full search per idle worker on each
				// call.
				while (path.IsDone == false) {
					path.Process();
				}
				Path pathResult = path.Result as Path;
				// Time is path length over speed: length 10 at speed 2 gives 5 and beats length 8
				// at speed 1, which gives 8; on a tie the earlier worker wins.
				float time = pathResult.Length / labor.Speed;
				if (time < length) {
					length = time;
					the = labor;
				}
			}
		}
		return the;
	}
	
	/// <summary>
	/// 労働者が命令された.
	/// </summary>
	/// <param name="labor"></param>
	public void OnLaborOrdered(Labor labor)
	{
		labor.GotoCounter(
			CreatePath(labor, field_.CounterIndex)
		);
	}

	/// <summary>
	/// 労働者がカウンタに辿り着いた.
	/// </summary>
	/// <param name="labor"></param>
	public void OnLaborReachedCounter(Labor labor)
	{
		// Requires labor.customer with a seat and table, which Delivery assigned.
		labor.GotoTable(
			CreatePath(labor, labor.customer.seat.table.Index)
		);
		Field.Point tableCounter = field_.CounterPosition;
		// Removing the counter bowl and clearing isCounterInUse lets the delivery timer in
		// OnEnterFrame run again.
		map_.RemoveRamen(tableCounter.x, tableCounter.y);
		labor.HasRamen = true;
		isCounterInUse = false;
		// In a friend's shop, help is offered again while orders remain and a worker is idle or
		// none exist.
		if (map_.isMyShop == false) {
			if (0 < orders_.Count) {
				if (HasFreeLabor() == true ||
					labors_.Count == 0) {
					// ヘルプ可能状態を発行する
					NotificationCenter.DefaultCenter.PostNotification(null, HelpEnabled);
				}
			}
		}
	}
	
	/// <summary>
	/// 労働者がテーブルに辿り着いた.
	/// </summary>
	/// <param name="labor"></param>
	public void OnLaborReachedTable(Labor labor)
	{
		// Both branches put a bowl on the customer's table; only the first also stores the order
		// on the customer.
		Field.Point tablePoint = labor.customer.seat.table.Position;
		if (labor.order != null) {
			labor.customer.ramen = map_.AddRamen(
				tablePoint.x, tablePoint.y, labor.order, string.Empty,
				true
			);
			labor.customer.order = labor.order;
		} else {
			labor.customer.ramen = map_.AddRamen(
				tablePoint.x, tablePoint.y, labor.order, string.Empty, 
				true
			); 
		}
		labor.customer.RemoveBalloon();
		labor.customer.Eat();
		// The worker is made idle and sent wandering after its state is cleared.
		labor.IsBusy = false;
		labor.customer = null;
		labor.order = null;
		labor.HasRamen = false;
		OnLaborReachedSomewhere(labor);
		if (map_.isMyShop == false &&
			isCounterInUse == false &&
			0 < orders_.Count) {
			if (HasFreeLabor() == true ||
			    labors_.Count == 0) {
				// ヘルプ可能状態を発行する
				NotificationCenter.DefaultCenter.PostNotification(null, HelpEnabled);
			}
		}
	}

	/// <summary>
	/// 労働者が目的無く徘徊中.
	/// </summary>
	/// <param name="labor"></param>
	public void OnLaborReachedSomewhere(Labor labor)
	{
		Field.Point position;
		// Repeats until GetReachablePoint returns a cell other than the worker's own.
		do {
			position = field_.GetReachablePoint();
		} while (labor.x == position.x && labor.y == position.y);
		SearchPath path = new SearchPath(field_, labor.Position, position, labor.Speed);
		labor.GotoSomewhere(path);
	}

	/// <summary>
	/// 客がエントランスに着いた.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerReachedEntrance(Customer customer)
	{
		// The door is optional on a map; movement goes on without it.
		if (map_.Door != null) {
			map_.Door.Open();
		}
		customer.Enter();
	}

	/// <summary>
	/// 客が屋内に入った.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerEntered(Customer customer)
	{
		// Uses the seat reserved in CustomerEnter or OnCustomerPreparedEx, so customer.seat must
		// be set.
		SearchPath path = CreatePath(customer, customer.seat.Index);
		customer.GotoTable(path);
	}

	/// <summary>
	/// 客が着席した.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerSeated(Customer customer)
	{
		try {
			// Passing is disallowed, so a customer gets an order whenever a usable ramen exists;
			// with none it sits with no order.
			SlotItemRamen food = GetRamen(false);
				if (food != null) {
					orders_.Add(customer);
					customer.order = food;
					customer.AddOrder();
					if (map_.isMyShop == false) {
						if (HasFreeLabor() == true ||
							labors_.Count == 0) {
							// ヘルプ可能状態を発行する
							NotificationCenter.DefaultCenter.PostNotification(null, HelpEnabled);
						}
					}
				}
		}
		catch (Exception e) {
			Log.w("GhostManager.OnCustomerSeated " + e);
		}
		finally {
			// Directions 0 to 3 are applied as given; any other value leaves the facing unchanged,
			// and SIT runs even when ordering threw.
			switch (customer.seat.Direction) {
			case 2:
				customer.SetDirection(2, false);
				break;
			case 0:
				customer.SetDirection(0, false);
				break;
			case 3:
				customer.SetDirection(3, false);
				break;
			case 1:
				customer.SetDirection(1, false);
				break;
			}
			customer.SetAction("SIT");
		}
	}

	/// <summary>
	/// 客がタイムアウトした.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerTimeouted(Customer customer)
	{
		// Removing an order that Delivery already took leaves orders_ unchanged.
		customer.AddAngry();
		orders_.Remove(customer);
		customer.GotoExit(
			CreatePath(customer, field_.ExitIndex)
		);
	}

	/// <summary>
	/// 客が帰る.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerEated(Customer customer)
	{
		// The bowl is taken off the table and the order cleared as the customer leaves happy.
		customer.GotoExit(
			CreatePath(customer, field_.ExitIndex)
		);
		customer.AddHappy();
		Field.Point tablePoint = customer.seat.table.Position;
		map_.RemoveRamen(tablePoint.x, tablePoint.y);
		customer.order = null;
	}
	
	/// <summary>
	/// 客が出口に辿り着いた.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerReachedExit(Customer customer)
	{
		if (map_.Door != null ) {
			map_.Door.Open();
		}
		// Faces direction 0 and takes one step right, out through the exit.
		customer.SetDirection(0, false);
		Path path = new Path(customer.Speed);
		path.Add(
			new Field.Point(customer.x, customer.y)
		);
		path.Add(
			new Field.Point(customer.x + 1, customer.y)
		);
		customer.Out(path);
	}

	/// <summary>
	/// 客が出口を抜けきった.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerExit(Customer customer)
	{
		if (map_.Door != null ) {
			map_.Door.Close();
		}
		// The seat is freed only here, after the customer is outside, so no new customer can claim
		// it earlier.
		customer.seat.IsFull = false;
		Path path = new Path(customer.Speed);
		for (int i = Mathf.RoundToInt(customer.y), imax = field_.Height + 10; i < imax; i++) {
			path.Add(
				new Field.Point(customer.x, i)
			);
		}
		customer.GotoFar(path);
	}
	
	/// <summary>
	/// 客が画面海に辿り着いた.
	/// </summary>
	/// <param name="customer"></param>
	public void OnCustomerReachedFar(Customer customer)
	{
		// OnEnterFrame removes customers whose IsDead is true after each frame's actions.
		customer.Kill();
	}
	
	/// <summary>
	/// ボスが登場した.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossAppeared(Boss boss)
	{
		// From (6,4) the steps are (6,4), (6,5), (5,5), (4,5), which is the door cell when the
		// door is at (4,5).
		Path path = new Path(boss.Speed);
		path.Add(
			new Field.Point(boss.x, boss.y)
		);
		path.Add(
			new Field.Point(boss.x, boss.y + 1)
		);
		path.Add(
			new Field.Point(boss.x - 1, boss.y + 1)
		);
		path.Add(
			new Field.Point(boss.x - 2, boss.y + 1)
		);
		boss.GotoEntrance(path);
	}

	/// <summary>
	/// ボスが目的無く徘徊中.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossReachedSomewhere(Boss boss)
	{
		// A completed boss heads for the exit; otherwise floor(r*3) is 0 only for r below one
		// third, so it wanders about one time in three and waits the rest.
		if (boss.IsCompleted == true) {
			boss.GotoExit(
				CreatePath(boss, field_.ExitIndex)
			);
		} else if (Mathf.FloorToInt(UnityEngine.Random.Range(0.0f, 1.0f) * 3.0f) == 0) {
			Field.Point position;
			do {
				position = field_.GetReachablePoint();
			} while (boss.x == position.x && boss.y == position.y);
			SearchPath path = new SearchPath(field_, boss.Position, position, boss.Speed);
			boss.GotoSomewhere(path);
		} else {
			// The wait is 500 plus floor(r*1500) from a fresh draw, between 500 and 2000: r = 0.5
			// gives 1250.
			boss.Wait(500 + Mathf.FloorToInt(UnityEngine.Random.Range(0.0f, 1.0f) * 1500.0f));
		}
	}

	/// <summary>
	/// ボスのタイムアウト.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossTimeouted(Boss boss)
	{
		// A timeout makes the same wander, wait or exit choice.
		OnBossReachedSomewhere(boss);
	}

	/// <summary>
	/// ボスがエントランスに着いた.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossReachedEntrance(Boss boss)
	{
		if (map_.Door != null) {
			map_.Door.Open();
			boss.Open();
		}
		// The encounter time is stored in BossStatus as server-adjusted epoch milliseconds.
		boss.Enter();

		// ボスエンカウント時刻を取得
		StatusAccessor.Status.BossStatus.EncountDate = APIBase.GetEpochMillsAdjustServer();
	}
	
	/// <summary>
	/// ボスが出口に辿り着いた.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossReachedExit(Boss boss)
	{
		if (map_.Door != null) {
			map_.Door.Open();
			boss.Open();
		}
		boss.SetDirection(0, false);
		Path path = new Path(boss.Speed);
		path.Add(
			new Field.Point(boss.x, boss.y)
		);
		path.Add(
			new Field.Point(boss.x + 1, boss.y)
		);
		boss.Out(path);
	}

	/// <summary>
	/// ボスが出口を抜けきった.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossExit(Boss boss)
	{
		if (map_.Door != null ) {
			map_.Door.Close();
			boss.Close();
		}
		Path path = new Path(boss.Speed);
		for (int i = Mathf.RoundToInt(boss.y), imax = field_.Height + 10; i < imax; i++) {
			path.Add(
				new Field.Point(boss.x, i)
			);
		}
		boss.GotoFar(path);
	}

	/// <summary>
	/// ボスが画面海に辿り着いた.
	/// </summary>
	/// <param name="boss"></param>
	public void OnBossReachedFar(Boss boss)
	{
		boss.Kill();
	}
	
	/// <summary>
	/// ボスを除去.
	/// </summary>
	/// <param name="boss"></param>
	private void RemoveBoss(Boss boss)
	{
		// Removes and destroys the boss_ field, not the argument; callers pass boss_, and boss_ is
		// nulled in every case.
		if (boss != null && boss.avatar != null) {
			map_.RemoveObject(boss_);
			map_.RemoveObject(boss_.Shadow);
			boss_.Destroy();
		}
		boss_ = null;
	}

	/// <summary>
	/// 配達員になる.
	/// </summary>
	public void OnHelped()
	{
		// Help comes only in a friend's shop; OnEnterFrame's timer delivers in the player's own
		// shop.
		if (map_.isMyShop == true) {
			// マイショップでは配達はデフォルトです
			return;
		}
		Delivery();
	}

	/// <summary>
	/// 配達する(自分の店に他人が来店した場合).
	/// </summary>
	public void Delivery()
	{
		// Serves the oldest order first.
		if (0 < orders_.Count) {
			if (0 < labors_.Count) {
				// With no idle worker, the order stays at the front of orders_.
				Labor labor = GetFreeLabor();
				if (labor != null) {
					Customer customer = orders_[0];
					orders_.RemoveAt(0);
					// In the player's own shop an order whose ramen stock is zero is dropped
					// unsold; in a friend's shop stock is not checked.
					if (customer.order.Count > 0 || map_.isMyShop == false) {
						if (map_.isMyShop == true) {
							RamenSold(customer.order);
						}
						customer.IsWaiting = false;
						labor.customer = customer;
						labor.IsBusy = true;
						labor.order = customer.order;
						Field.Point counterPoint = field_.CounterPosition;
						map_.AddRamen(
							counterPoint.x, counterPoint.y, customer.order
						);
						// The counter stays in use until the worker collects the bowl in
						// OnLaborReachedCounter.
						isCounterInUse = true;
					}
					else {
						// A dropped order leaves the counter free so the next delivery is not
						// blocked.
						isCounterInUse = false;
					}
					customer.order = null;
				}
			} else {
				// With no workers the bowl goes straight onto the table and the customer eats.
				Customer customer = orders_[0];
				orders_.RemoveAt(0);
				if (customer.order.Count > 0 || map_.isMyShop == false) {
					if (map_.isMyShop == true) {
						RamenSold(customer.order);
					}
					customer.IsWaiting = false;
					Field.Point tablePoint = customer.seat.table.Position;
					customer.ramen = map_.AddRamen(
						tablePoint.x, tablePoint.y, customer.order, string.Empty,
						true
					);
					customer.RemoveBalloon();
					customer.Eat();
				}
				customer.order = null;
			}
		}
		
		//お客さんの出現抑制分をヘルプから除く.
		if (map_.isMyShop == false) {
			// In a friend's shop help is offered while an unserved order can be taken and disabled
			// otherwise.
			if (isCounterInUse == false &&
				0 < orders_.Count &&
				(HasFreeLabor() == true ||
				labors_.Count == 0)) {
				// ヘルプ可能状態を発行する
				NotificationCenter.DefaultCenter.PostNotification(null, HelpEnabled);
			} else {
				NotificationCenter.DefaultCenter.PostNotification(null, HelpDisabled);
			}
		}
	}

	/// <summary>
	/// パスを生成する.
	/// </summary>
	/// <param name="ghost">Ghost.</param>
	/// <param name="destIndex">Destination index.</param>
	public SearchPath CreatePath(Ghost ghost, int destIndex)
	{
		// Builds an unrun search from the character's current cell at its speed; GetFreeLabor runs
		// its own, and other callers hand it to the character.
		Field.Point point = field_.Index2Point(destIndex);
		return new SearchPath(field_, ghost.Position, point, ghost.Speed);
	}
	
	/// <summary>
	/// 客の出現間隔.
	/// </summary>
	/// <returns></returns>
	private long GetCustomerInterval()
	{
		long interus;
		// With hyper fixed at 50, only the third branch runs: divisors 3, 4, 5, or 6 when the draw
		// is exactly 3, give 20000, 15000, 12000 or 10000 ms.
		int hyper = 50;
		if (0 <= hyper && hyper < 20) {
			interus = 60000 / (1 + Mathf.FloorToInt(UnityEngine.Random.Range(0f, 2f)));
		}
		else if (20 <= hyper && hyper < 40) {
			interus = 60000 / (2 + Mathf.FloorToInt(UnityEngine.Random.Range(0f, 3f)));
		}
		else if (40 <= hyper && hyper < 70) {
			interus = 60000 / (3 + Mathf.FloorToInt(UnityEngine.Random.Range(0f, 3f)));
		}
		else if (70 <= hyper && hyper < 100) {
			interus = 60000 / (4 + Mathf.FloorToInt(UnityEngine.Random.Range(0f, 4f)));
		}
		else {
			interus = 60000 / (6 + Mathf.FloorToInt(UnityEngine.Random.Range(0f, 5f)));
		}
		//小学生向けレビューに変更 お客さんの出現速度を早める.
		interus = interus - (6 * 1000); //一軒家と同じ数に変更する. #68655
		// After subtracting 6000 those become 14000, 9000, 6000 or 4000, and 4000 is raised to
		// 5000.
		if (interus < 5 * 1000) {
			interus = 5 * 1000;
		}
		return interus;
	}

	/// <summary>
	/// 配達の間隔.
	/// </summary>
	/// <returns></returns>
	private long GetDeliveryInterval()
	{
		long interval;
		if (map_.isMyShop == true)
		{
			ServerStatus status = StatusAccessor.Status.ServerStatus;
			// Example: with a min of 10 and a max of 20, the result is 10 to 19 seconds in whole
			// seconds, then scaled by the serve-speed rate.
			int n = status.GetInt("omatase_max_interval") - status.GetInt("omatase_min_interval");
			// When min and max are equal, n is 0, the draw is 0, and the interval is exactly min
			// seconds before scaling.
			interval = (status.GetInt("omatase_min_interval") + 
				Mathf.FloorToInt(
					UnityEngine.Random.Range(0.0f, n)
				)) * 1000;

			// 接客速度反映
			interval = (long)(interval * SGUtils.ServeSpeedRate());
		}
		else
		{
			// ヘルプ以外では呼ばれない
			interval =
				(30 + Mathf.FloorToInt(UnityEngine.Random.Range(0.0f, 10.0f))) * 1000;
		}
		// A serve-speed rate of 0.5 halves the interval; in a friend's shop it is 30 to 40
		// seconds, 40 only when the draw is exactly 10.
		return interval;
	}

	/// <summary>
	/// ショップ陳列ラーメンの数を取得.
	/// </summary>
	/// <returns></returns>
	private int RamenCount()
	{
		// Sums stock over non-null entries of the player's own slot in any shop; only the queue
		// limit uses it.
		int count = 0;
		RamenSlot ramens = StatusAccessor.Status.MyStatus.RamenSlot;
		foreach (SlotItemRamen ramen in ramens) {
			if (ramen == null) {
				continue;
			}
			count += ramen.Count;
		}
		return count;
	}

	/// <summary>
	/// ラーメンの候補を一つにした物.
	/// </summary>
	private class OrderCandidate {
		/// <summary>
		/// Holds an integer weight that SelectRamen turns into a cumulative share of 1; a null
		/// ramen means choosing it yields no order.
		/// </summary>
		public float probability;
		public SlotItemRamen ramen;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public OrderCandidate(int iProbability, SlotItemRamen iRamen) {
			this.probability = iProbability;
			this.ramen = iRamen;
		}
	}
	
	/// <summary>
	/// ラーメンを何にするか.
	/// </summary>
	/// <param name="popularityRanges"></param>
	/// <param name="priceRanges"></param>
	/// <param name="probabilities"></param>
	/// <param name="isPassable"></param>
	/// <returns></returns>
	private SlotItemRamen SelectRamen(int[][] popularityRanges, int[][] priceRanges, int[][] probabilities, bool isPassable = true)
	{
		// Gives each slot ramen a weight from the row for the shop's popularity and the column for
		// its sell price, optionally adds a pass weight, then draws one ramen by cumulative share.
		int popularity;
		int sum;
		SlotItemRamen ItemRamen = null;
		RamenSlot slot = null;
		if (map_.isMyShop == true) {
			popularity = StatusAccessor.Status.MyStatus.ShopStatus.Popularity;
			slot = StatusAccessor.Status.MyStatus.RamenSlot;
		}
		else {
			// A friend's shop always uses popularity 50, the third row.
			popularity = 50;		// 固定値のはず 
			slot = StatusAccessor.Status.FriendStatus.RamenSlot;
		}
		long sellPrice;
		bool isDetermine;
		bool isUsable;
		
		// 有効なラーメンの数を数える
		int slotCount;
		List<OrderCandidate> candidates = new List<OrderCandidate>();
		ItemRamen = null;
		sum = 0;
		slotCount = 0;
		// Slots are read with 1-based indexes up to slot.Count.
		for (int i = 1, imax = slot.Count; i <= imax; i++) {
			ItemRamen = slot.GetRamen(i);
			if (ItemRamen == null) {
				continue;
			}

			sellPrice = ItemRamen.SellPrice;
			isDetermine = false;
			// In the player's own shop a ramen needs stock; in a friend's shop every slot ramen
			// counts.
			isUsable = (map_.isMyShop == false || ItemRamen.Count > 0);	
			if (isUsable == true) {
				slotCount++;
				for (int j = 0; j < popularityRanges.Length; j++) {
					if (popularity >= popularityRanges[j][0] &&
						popularity < popularityRanges[j][1]) {
						for (int k = 0; k < priceRanges.Length; k++) {
							if (sellPrice >= priceRanges[k][0] &&
								sellPrice < priceRanges[k][1]) {
								// A zero weight becomes a null candidate, so that price band can
								// never be chosen.
								if (probabilities[j][k] > 0) {
									candidates.Add(
										new OrderCandidate(
											probabilities[j][k], ItemRamen));
								} else {
									candidates.Add(
										new OrderCandidate(
											probabilities[j][k], null));									
								}
								sum += probabilities[j][k];
								isDetermine = true;
								break;
							}

							//小学生はお金がない設定
							if (sellPrice < priceRanges[0][0]) {
								candidates.Add(
									new OrderCandidate(0, null));
								isDetermine = true;
								break;								
							}
						}
					}
					if (isDetermine == true) {
						break;
					}
				}
			}
			else {
				// 購入候補から除く
				candidates.Add(
					new OrderCandidate(0, ItemRamen));
			}
		}

		// Returns null when no slot ramen is usable, before any pass weight is added.
		if (slotCount == 0) {
			return null;
		}

		// スルーの判定も完了している.
		if(isPassable == true) {
			// The pass weight is the last column of the popularity row: 10 with the normal table.
			for (int i = 0; i < popularityRanges.Length; i++) {
				if (popularity >= popularityRanges[i][0] &&
					popularity < popularityRanges[i][1]) {
					candidates.Add(
						new OrderCandidate(
							probabilities[i][probabilities[i].Length - 1], null));
					sum += probabilities[i][probabilities[i].Length - 1];
					break;
				}
			}
		}

		// 累積を計算
		for (int i = 1, imax = candidates.Count; i < imax; i++) {
			// Popularity 50 with stocked ramen priced 300 and 900 gives weights 50, 50 and pass
			// 10; the sum is 110 and the running totals are 50, 100, 110.
			candidates[i].probability += candidates[i - 1].probability;
		}

		// 標準化
		for (int i= 0, imax = candidates.Count; i < imax; i++) {
			// Dividing by the sum gives about 0.455, 0.909 and 1.0.
			candidates[i].probability /= sum;
		}
		//オーダーするラーメンを選別

		float random = UnityEngine.Random.Range (0f, 1f);
		// A draw of 0.3 picks the 300 ramen and 0.95 picks the pass; without passing, null
		// candidates are skipped.
		for (int i = 0, imax = candidates.Count; i < imax; i++) {
			// スルー対象にも該当するなら
			if (isPassable == true) {
				// スルー方針で確定
				if (random < candidates[i].probability) {
					ItemRamen = candidates [i].ramen;
					break;
				}
			}
			else if (candidates [i].ramen != null) {
				if (random < candidates [i].probability) {
					ItemRamen = candidates [i].ramen;
					break;
				}
			}
		}
		return ItemRamen;
	}

	/// <summary>
	/// ラーメンを取得する.
	/// </summary>
	/// <returns>
	/// 取得できたラーメン。取れなかったら null.
	/// </returns>
	/// <param name="isPassable">スルーを許可するか</param>
	private SlotItemRamen GetRamen(bool isPassable = true)
	{
		// チュートリアルv2新エリア開放後の初回ご来客.
		if (V2Tutorial.IsTutorial == true) {
			// In the tutorial, only the first customer gets the weighted choice; after that slot 1
			// is returned without checking stock.
			if (isFirst_) {
				isFirst_ = false;
			}
			else {
				// A non-null slot 1 ramen means every later tutorial customer queues and orders.
				return StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(1);
			}
		}

		//popularity範囲
		int[][] popularityRanges =
		{
			new int[]{0, 20},
			new int[]{20, 40},
			new int[]{40, 70},
			new int[]{70, 100},
			new int[]{100, int.MaxValue},
		};
		//金額範囲
		int[][] priceRanges =
		{
			new int[]{1, 350},
			new int[]{350, 600},
			new int[]{600, 850},
			new int[]{850, 1000},
			new int[]{1000, int.MaxValue},
		};
		//オーダー確率
		int[][] probabilities =
		{
			new int[]{50,50,50,50,40,10},
			new int[]{50,50,50,50,40,10},
			new int[]{50,50,50,50,40,10},
			new int[]{50,50,50,50,40,10},
			new int[]{50,50,50,55,40,10},
		};

		// ラーメンを決定
		try {
		// The first draw uses the normal tables and honours isPassable.
		SlotItemRamen ramen = SelectRamen(popularityRanges, priceRanges, probabilities, isPassable);
		if (ramen != null) {
			//価格が1000円を超えていたら、高額ラーメン判定を行う
			if (ramen.SellPrice >= 1000) {
				// A chosen ramen at 1000 or more triggers a second draw over the high-price tables
				// without passing; ramen under 1000 get zero weight there, so only high-price
				// ramen can result. At popularity 50 a 1200 ramen weighs 40 and a 1400 one 40.
				popularityRanges =
				new int[][]{
					new int[]{0, 20},
					new int[]{20, 40},
					new int[]{40, 70},
					new int[]{70, 100},
					new int[]{100, int.MaxValue},
				};
				//金額範囲
				priceRanges =
				new int[][]{
					new int[]{1000, 1350},
					new int[]{1350, 1600},
					new int[]{1600, 1850},
					new int[]{1850, 2000},
					new int[]{2000, int.MaxValue},
				};
				//オーダー確率
				probabilities =
				new int[][]{
					new int[]{80, 20, 0, 0, 0},
					new int[]{60, 30, 10, 0, 0},
					new int[]{40, 40, 10, 10, 0},
					new int[]{30, 30, 20, 10, 10},
					new int[]{20, 20, 20, 25, 20},
				};

				// 再度判定
				ramen = SelectRamen(popularityRanges, priceRanges, probabilities, false); // 高額ラーメン判定では、通過無し。
			}
			// The second draw may return null, and GetRamen returns that null.
			return ramen;
		}
		return null;
		} catch (Exception e) {
			// An exception is logged and the caller gets null, which the callers treat as no
			// ramen.
			Log.w("GhostManager.GetRamen " + e);
		}
		return null;
	}
}
