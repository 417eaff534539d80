using System.Collections.Generic;

/// <summary>
/// Player profile kept on the client. Setters for currency and level post ChangeStatus so views can
/// refresh, and item counts are kept per category in ItemList.
/// </summary>
public class MyStatus : UserStatus, APIBase.IAPIBaseEventHandler
{
	public const string ChangeStatus = "OnChangeStatus";

	private long exp_;
	private long gold_;
	private int coin_;
	public int helpPoint_;
	public int eatingPoint_;
	private string nickName_;
	private MissionStatusList missionStatusList_;
	private FriendList _invitedFriendList = new FriendList();
	private FriendList _startedFriendList = new FriendList();

	public MyStatus()
	{
		// Every list is created here so callers can add or clear without null checks before the
		// first server sync.
		this.ItemList = new UserItemList();
		ClientData    = new ClientData();
		ThanksList    = new List<UserItemThanks>();
		this.FriendList = new FriendList();
		missionStatusList_ = new MissionStatusList();
	}

	/// <summary>
	/// The exp needed for the next level.
	/// </summary>
	/// <value>The exp.</value>
	public long NextExp {
		get;
		set;
	}
	/// <summary>
	/// The base.
	/// </summary>
	/// <value>The base exp.</value>
	public long BaseExp
	{
		get;
		set;
	}

	public bool DoLevelUp {
		get;
		set;
	}
	public int OldLevel {
		get;
		set;
	}
		
	/// <summary>
	/// The logined count.
	/// </summary>
	/// <value>The logined count.</value>
	public long LoginedCount
	{
		get;
		set;
	}
	/// <summary>
	/// The logined record.
	/// </summary>
	/// <value>The logined record.</value>
	public int LoginedRecord
	{
		get;
		set;
	}
	/// <summary>
	/// The vs win today count.
	/// </summary>
	/// <value>The vs win today count.</value>
	public int VsWinTodayCount
	{
		get;
		set;
	}
	/// <summary>
	/// The w inningest today count.
	/// </summary>
	/// <value>The w inningest today count.</value>
	public int VsWinningestTodayCount
	{
		get;
		set;
	}
	/// <summary>
	/// The winningest count.
	/// </summary>
	/// <value>The winningest count.</value>
	public int VsWinningestCount
	{
		get;
		set;
	}
	/// <summary>
	/// The daily ranking yesterday.
	/// </summary>
	/// <value>The daily ranking yesterday.</value>
	public int DailyRankingYesterday
	{
		get;
		set;
	}
	/// <summary>
	/// The total sales yesterday.
	/// </summary>
	/// <value>The total sales yesterday.</value>
	public int TotalSalesYesterday
	{
		get;
		set;
	}
	/// <summary>
	/// The thanks point.
	/// </summary>
	/// <value>The thanks point.</value>
	public int ThanksPoint
	{
		get;
		set;
	}
	/// <summary>
	/// The send num.
	/// </summary>
	/// <value>The send num.</value>
	public int SendNum
	{
		get;
		set;
	}
	/// <summary>
	/// The item box.
	/// </summary>
	/// <value>The num of item box.</value>
	public int ItemBoxNum
	{
		get;
		set;
	}
	/// <summary>
	/// The stamina.
	/// </summary>
	/// <value>The stamina.</value>
	public int Stamina
	{
		get;
		set;
	}
	/// <summary>
	/// The stamina max.
	/// </summary>
	/// <value>The stamina max.</value>
	public int MaxStamina
	{
		get;
		set;
	}
	/// <summary>
	/// The time of the next stamina add.
	/// </summary>
	/// <value>The stamina add time.</value>
	public long NextStaminaAddTime
	{
		get;
		set;
	}
	/// <summary>
	/// Gets or sets the sales of today.
	/// </summary>
	/// <value>The sales of today.</value>
	public int SalesOfToday
	{
		get;
		set;
	}
	/// <summary>
	/// Gets or sets the sales of weekly.
	/// </summary>
	/// <value>The sales of weekly.</value>
	public int SalesOfWeekly
	{
		get;
		set;
	}
	/// <summary>
	/// Gets or sets the sales of monthly.
	/// </summary>
	/// <value>The sales of monthly.</value>
	public int SalesOfMonthly
	{
		get;
		set;
	}
	/// <summary>
	/// Gets or sets the sales of total.
	/// </summary>
	/// <value>The sales of total.</value>
	public int SalesOfTotal
	{
		get;
		set;
	}
	/// <summary>
	/// The deny flag.
	/// </summary>
	/// <value>The deny flag.</value>
	public bool DenyFlag
	{
		get;
		set;
	}
	public int MaxSendNum
	{
		get;
		set;
	}
	/// <summary>
	/// Gets or sets the present box count.
	/// </summary>
	/// <value>The present box count.</value>
	public int PresentBoxCount
	{
		get;
		set;
	}
	public int BossReqCount
	{
		get;
		set;
	}
	public int FriendReqCount
	{
		get;
		set;
	}
	public int ThanksGachaCount
	{
		get;
		set;
	}
	public int ToppingSlotCount
	{
		get;
		set;
	}

	public ClientData ClientData {
		get;
		private set;
	}
	
	public List<UserItemThanks> ThanksList {
		get;
		private set;
	}

	public UserItemList ItemList {
		get;
		private set;
	}

	public FriendList FriendList {
		get;
		private set;
	}

	public int SelectedConcentrationEventId {
		get;
		set;
	}
	
	/// <summary>
	/// The get charcter status.
	/// </summary>
	public void GetStatus()
	{
		// The result is applied by SetStatus, not by this call.
		APIOperationGetStatus.Exec(this);
	}
	
	/// <summary>
	/// Set the character status.
	/// </summary>
	public void SetStatus()
	{
		// Copies the server snapshot field by field. Each setter that posts ChangeStatus fires
		// once per assignment, so one sync raises many notifications.
		this.RID                   = APIOperationGetStatus.UserID;
		this.Level                 = APIOperationGetStatus.Level;
		this.Exp                   = APIOperationGetStatus.Exp;
		this.BaseExp               = APIOperationGetStatus.BaseExp;
		this.NextExp               = APIOperationGetStatus.NextExp;
		this.DoLevelUp             = APIOperationGetStatus.DoLevelUp;
		this.OldLevel              = APIOperationGetStatus.OldLevel;
		this.HelpPoint             = APIOperationGetStatus.HelpPoint;
		this.EatingPoint           = APIOperationGetStatus.EatingPoint;
		this.Gold                  = APIOperationGetStatus.Gold;
		this.Coin                  = APIOperationGetStatus.Coin;
		this.LoginedCount          = APIOperationGetStatus.LoginedCount;
		this.LoginedRecord         = APIOperationGetStatus.LoginedRecord;
		this.VsWinTodayCount       = APIOperationGetStatus.VSWinTodayCount;
		this.VsWinningestTodayCount= APIOperationGetStatus.VSWinningestTodayCount;
		this.VsWinningestCount     = APIOperationGetStatus.VSWinningestCount;
		this.DailyRankingYesterday = APIOperationGetStatus.DailyRankingYesterday;
		this.TotalSalesYesterday   = APIOperationGetStatus.TotalSalesYesterday;
		this.ClassOfYear           = APIOperationGetStatus.ClassOfYear;
		this.ThanksPoint           = APIOperationGetStatus.ThanksPoint;
		this.SendNum               = APIOperationGetStatus.SendNum;
		this.ItemBoxNum            = APIOperationGetStatus.ItemBoxNum;
		this.Stamina               = APIOperationGetStatus.Stamina;
		this.MaxStamina            = APIOperationGetStatus.StaminaMax;
		this.NextStaminaAddTime    = APIOperationGetStatus.NextStaminaAddTime;
		this.ToppingSlotCount      = APIOperationGetStatus.ToppingSlotCount;

		// This has to follow the NextStaminaAddTime assignment above, because the timer is reset
		// from the value just stored.
		StaminaTimer.Instance.ResetTimer(NextStaminaAddTime);

		NickName                   = LoginSaSp.NickName;

		// The key carries the server prefix so that each server keeps its own friend code on the
		// same device.
		if (UnityEngine.PlayerPrefs.GetString(URLs.GetServerPrefix() + "FriendCode", string.Empty) != LoginSaSp.SelfFriendCode) {
			UnityEngine.PlayerPrefs.SetString(URLs.GetServerPrefix() + "FriendCode", LoginSaSp.SelfFriendCode);
			// Save runs only when the stored value differs, which avoids a disk write on every
			// sync.
			UnityEngine.PlayerPrefs.Save();
		}

		// Unlike the friend code, this key has no server prefix, so every server shares one stored
		// RId.
		if (UnityEngine.PlayerPrefs.GetString("RId", string.Empty) != APIBase.RId) {
			UnityEngine.PlayerPrefs.SetString("RId", APIBase.RId);
			UnityEngine.PlayerPrefs.Save();
		}

		if (UnityEngine.PlayerPrefs.GetString("NickName", string.Empty) != LoginSaSp.NickName) {
			UnityEngine.PlayerPrefs.SetString("NickName", LoginSaSp.NickName);
			UnityEngine.PlayerPrefs.Save();
		}
	}


	/// <summary>
	/// Only ClassOfYear is taken from a successful status call here. Failed calls and other senders
	/// change nothing.
	/// </summary>
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		if (iSuccess == true && iSender is APIOperationGetStatus) {
			ClassOfYear = APIOperationGetStatus.ClassOfYear;
		}
	}

	/// <summary>
	/// ノーマルカウントコールバック
	/// </summary>
	public void OnStaminaTick(long t)
	{
	}

	/// <summary>
	/// スタミナ回復コールバック 
	/// </summary>
	public void OnStaminaRecover()
	{
        if (Stamina < MaxStamina) {
            Stamina += 1;
        }

        if (Stamina < MaxStamina) {
            StaminaTimer.Instance.ResetTimer(0);
        }
	}

	//------------------------------------------------------ property
	/// <summary>
	/// My friend code.
	/// </summary>
	/// <returns>The friend code.</returns>
	public string FriendCode {
		get {
			return LoginSaSp.SelfFriendCode;
		}
	}
	/// <summary>
	/// My MUId.
	/// </summary>
	/// <returns>The M UI.</returns>
	public string MUId {
		get {
			return LoginSaSp.MUId;
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether this instance is invite code used.
	/// </summary>
	public bool IsInviteCodeUsed {
		get {
			return LoginSaSp.IsInviteCodeUsed;
		}
		set {
			LoginSaSp.IsInviteCodeUsed = value;
		}
	}

	public string NickName {
		get {
			return nickName_;
		}
		set {
			// Posts only on a real change, so assigning the same name again stays silent.
			if (nickName_ != value) {
				nickName_ = value;
				NotificationCenter.DefaultCenter.PostNotification(null, ChangeStatus);
			}
		}
	}

	/// <value>The last level.</value>
	public long LastLevel {
		get;
		set;
	}

	/// <value>The level.</value>
	override public long Level {
		get {
			return level_;
		}
		set {
			// LastLevel takes the old level only when the level really changes. A repeated
			// assignment keeps the earlier LastLevel, so it can still show a level-up after
			// several syncs.
			if (level_ != LastLevel && level_ != value) {
				LastLevel = level_;
			}
			level_ = value;
			// The level is never below 1. For example, setting 0 or -5 stores 1, and LastLevel is
			// recorded before this clamp.
			if (level_ < 1) {
				level_ = 1;
			}

			// Posts on every assignment, even when the value is unchanged.
			NotificationCenter.DefaultCenter.PostNotification(null, ChangeStatus);
		}
	}

	public long Gold {
		get {
			return gold_;
		}
		set {
			gold_ = value;
			// Negative values become 0, so a deduction larger than the balance leaves 0 instead of
			// a debt.
			if (gold_ < 0) {
				gold_ = 0;
			}
			NotificationCenter.DefaultCenter.PostNotification(null,
															  MyStatus.ChangeStatus);
		}
	}

	public int Coin {
		get {
			return coin_;
		}
		set {
			coin_ = value;
			// Same floor at 0 as Gold. No upper limit is applied here.
			if (coin_ < 0) {
				coin_ = 0;
			}
			NotificationCenter.DefaultCenter.PostNotification(null,
															  MyStatus.ChangeStatus);
		}
	}

	/// <summary>
	/// Gets or sets the exp.
	/// </summary>
	/// <value>The exp.</value>
	public long Exp {
		get {
			return exp_;
		}
		set {
			// Unlike the other counters, exp is stored without a floor.
			exp_ = value;
			NotificationCenter.DefaultCenter.PostNotification(null,
															  MyStatus.ChangeStatus);
		}
	}

	public int HelpPoint {
		get {
			return helpPoint_;
		}
		set {
			helpPoint_ = value;
			if (helpPoint_ < 0) {
				helpPoint_ = 0;
			}
			NotificationCenter.DefaultCenter.PostNotification(null,
															  MyStatus.ChangeStatus);
		}
	}
		
	public int EatingPoint {
		get {
			return eatingPoint_;
		}
		set {
			eatingPoint_ = value;
			if (eatingPoint_ < 0) {
				eatingPoint_ = 0;
			}
			NotificationCenter.DefaultCenter.PostNotification(null,
															  MyStatus.ChangeStatus);
		}
	}

	public string ShopID
	{
		get { return this.ShopStatus.ShopID; }
	}
	/// <summary>
	/// Gets a value indicating whether this instance is stamina max.
	/// </summary>
	/// <value>The is stamina max.</value>
	public bool IsStaminaMax
	{
		get {
			// True only when the two values are exactly equal.
			return this.Stamina == this.MaxStamina;
		}
	}

	// This functions Deprecated. Use "YourStatus.FriendList.xxx"
	// 二重に持っていたフレンドリストを排除しました。
	#region Deprecated
	[System.Obsolete("\"GetTrueFriendList()\" is Deprecated. use \"FriendList.GetTrueFriendList()\"")]
	public List<UserItemFriend> GetTrueFriendList() 
	{
		return this.FriendList.GetTrueFriendList();
	}

	[System.Obsolete("\"GetTrueFriendCount()\" is Deprecated. use \"FriendList.GetTrueFriendCount()\"")]
	public int GetTrueFriendCount()
	{
		return this.FriendList.GetTrueFriendCount();
	}

	public long FriendCount
	{
		get { return this.FriendList.GetTrueFriendCount(); }
	}

	[System.Obsolete("\"GetPresentableFriendList()\" is Deprecated. use \"FriendList.GetPresentableFriendList()\"")]
	public List<UserItemFriend> GetPresentableFriendList() 
	{
		return this.FriendList.GetPresentableFriendList();
	}
	#endregion

	// This functions Deprecated.
	// UserItemLis　にとって未知のものでした。
	#region Deprecated
	public int GarlicNum {
		get {
			// Category "4" with the item id from server setting rb_stamina_item_id. When the item
			// is not held, the count is 0.
			return this.ItemList.GetItemCount("4",
											  StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_id", string.Empty),
											  0);
		}
		set {
			var subCategory = StatusAccessor.Status.Master.GetItemSubCategory
				("4",  StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_id", string.Empty),
				 string.Empty);
			// Here -1 is the default instead of 0, so "not held" can be told apart from "held
			// zero".
			var hasNum = this.ItemList.GetItemCount("4",
													StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_id", string.Empty),
													-1);
			// Setting 0 on an item the player has never held does nothing, so no empty entry is
			// created.
			if (hasNum == -1 && value == 0)
			{
				return;
			}
			// Writes the absolute count (incremental false), which replaces the held count instead
			// of adding to it.
			GotItem("4", subCategory, 
					StatusAccessor.Status.ServerStatus.GetString("rb_stamina_item_id", string.Empty),
					value, false, false);
		}
	}

	public void SetPlayedGacha(string iGachaID)
	{
	}
	#endregion

	public int GetHaveNikukaiCount() {
		// The synth_gold setting is read as '/'-separated parts. Part 0 is the category and part 2
		// is the item id. A value with fewer than three parts throws IndexOutOfRangeException.
		string synthGold = ServerStatus.Instance.GetString("synth_gold");
		string[] arr = synthGold.Split('/');
		int haveCount = this.ItemList.GetItemCount(arr[0], arr[2]);
		return haveCount;
	}

	public FriendList InvitedFriendList {
		get {
			return _invitedFriendList;
		}
		set {
			_invitedFriendList = value;
		}
	}

	/// <summary>
	/// フレンドメニュー向け 始めたフレンドリスト
	/// </summary>
	public FriendList StartedFriendList {
		get {
			return _startedFriendList;
		}
		set {
			_startedFriendList = value;
		}
	}

	/// <summary>
	/// Adds to the list for the item's category and sub category. If ItemList has no list for that
	/// pair, the item is dropped without an error.
	/// </summary>
	private void AddItem<T>(T item) where T : UserItem
	{
		List<T> items = this.ItemList.GetItems<T>(item.ItemCategory, item.ItemSubCategory);
		if (items != null)
		{
			items.Add(item);
		}
		return;
	}
  
	/// <summary>
	/// Sets up soup recipe.
	/// </summary>
	public void SetUpSoupRecipe()
	{
		// The SetUp item methods append whatever the API last returned and never clear first. Each
		// call adds a new object for every entry.
		foreach (APISouprecipeUserSoupRecipe.SoupRecipeItem item in APISouprecipeUserSoupRecipe.SoupRecipeItems)
			this.AddItem<UserItemSoupRecipe>(new UserItemSoupRecipe(item));
	}

	/// <summary>
	/// Sets up soup.
	/// </summary>
	public void SetUpSoup()
	{
		foreach (APISoupUserSoupCompWe.UserSoupItem item in APISoupUserSoupCompWe.UserSoupItems)
			this.AddItem<UserItemSoup>(new UserItemSoup(item));
	}

	/// <summary>
	/// Sets up noodle.
	/// </summary>
	public void SetUpNoodle()
	{
		foreach (APINoodleUserNoodle.UserNoodleItem item in APINoodleUserNoodle.UserNoodleItems)
			this.AddItem<UserItemNoodle>(new UserItemNoodle(item));
	}

	/// <summary>
	/// Sets up topping.
	/// </summary>
	public void SetUpTopping()
	{
		foreach (APIToppingUserTopping.ToppingItem item in APIToppingUserTopping.ToppingItems)
			this.AddItem<UserItemTopping>(new UserItemTopping(item));
	}

	/// <summary>
	/// Sets up labor.
	/// </summary>
	public void SetUpLabor()
	{
		foreach (APILaborUserLabor.LaborItem item in APILaborUserLabor.LaborItems)
			this.AddItem<UserItemLabor>(new UserItemLabor(item));
	}

	/// <summary>
	/// Sets up friend.
	/// </summary>
	public void SetUpFriend()
	{
		// Cleared first, so the list always mirrors the latest response.
		this.FriendList.Clear();
		int friendCount = APIFriendGetFriends.UserCount;
		// UserCount is the loop bound, so FriendItems must hold at least that many entries.
		for (int i = 0; i < friendCount; i++)
		{
			this.FriendList.Add(new UserItemFriend(APIFriendGetFriends.FriendItems[i]));
		}
	}

	/// <summary>
	/// Sets up thanks.
	/// </summary>
	public void SetUpThanks()
	{
		// Rebuilt from scratch, like the friend list. ThanksPoint is taken from the same response
		// afterwards.
		ThanksList.Clear();
		int thanksCount = APIBottleReceiveThanks.PointCount;
		for (int i = 0; i < thanksCount; i++)
		{
			ThanksList.Add(new UserItemThanks(APIBottleReceiveThanks.ThanksItems[i]));
		}
		ThanksPoint = APIBottleReceiveThanks.ThanksPoint;
	}
	/// <summary>
	/// Sets up avatar parts.
	/// </summary>
	public void SetUpAvatarParts()
	{
		foreach (APIAvatarUserAvatarParts.PartsItem item in APIAvatarUserAvatarParts.PartsItems)
			this.AddItem<UserItemAvatar>(new UserItemAvatar(item));
	}

	/// <summary>
	/// For an item already held, incremental adds count, for example 3 + 2 = 5. Otherwise count
	/// replaces the held count. In both cases IsNew is overwritten. An item not yet held is created
	/// with count as its first value.
	/// </summary>
	private void UseOrGotItem<T>(string category, string subCategory, string itemId, int count = 1, bool isNew = false, bool incremental = false)
		where T : UserItem, new()
	{
		T item = this.ItemList.GetItem<T>(category, subCategory, itemId);
		if (item != null)
		{
			if (incremental)
				item.HasCount += count;
			else
				item.HasCount = count;
			item.IsNew = isNew;
		}
		else
		{
			item = new T();
			item.ItemId = itemId;
			item.ItemCategory = category;
			item.ItemSubCategory = subCategory;
			item.HasCount = count;
			item.IsNew = isNew;
			AddItem<T>(item);
		}
	}

	/// <summary>
	/// Gots the item.
	/// </summary>
	/// <param name="category">Category.1.レシピ.2.麺、3.スープ、4.トッピング</param>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	/// <param name="isNew">If set to <c>true</c> is new.</param>
	/// <param name="incremental">If set to <c>true</c> incremental.</param>
	public void GotItem(string category, string itemId, int count = 1, bool isNew = false, bool incremental = false)
	{
		// The sub category comes from master data. If the item has no sub category there, the call
		// does nothing.
		var subCategory = StatusAccessor.Status.Master.GetItemSubCategory(category, itemId, string.Empty);
		if (!string.IsNullOrEmpty(subCategory)){
			GotItem(category, subCategory, itemId, count, isNew, incremental);	
		}
	}


	/// <summary>
	/// Gots the item.
	/// </summary>
	/// <param name="category">Category.1.レシピ.2.麺、3.スープ、4.トッピング</param>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	/// <param name="isNew">If set to <c>true</c> is new.</param>
	/// <param name="incremental">If set to <c>true</c> incremental.</param>
	public void GotItem(string category, string subCategory, string itemId, int count = 1, bool isNew = false, bool incremental = false)
	{
		// Categories "5", "8" and any other value are ignored and leave ItemList unchanged.
		switch (category) {
		case "1":
			UseOrGotItem<UserItemSoupRecipe>(category, subCategory, itemId, count, isNew, incremental);
			break;
		case "2":
			UseOrGotItem<UserItemNoodle>(category, subCategory, itemId, count, isNew, incremental);
			break;
		case "3":
			UseOrGotItem<UserItemSoup>(category, subCategory, itemId, count, isNew, incremental);
			break;
		case "4":
			UseOrGotItem<UserItemTopping>(category, subCategory, itemId, count, isNew, incremental);
			break;
		case "5":
			break;
		case "6":
			UseOrGotItem<UserItemLabor>(category, subCategory, itemId, count, isNew, incremental);
			break;
		case "7":
			UseOrGotItem<UserItemAvatar>(category, subCategory, itemId, count, isNew, incremental);
			break;
		case "8":
			break;
		}
	}

	/// <summary>
	/// Uses the item.
	/// </summary>
	/// <param name="category">Category.1.レシピ.2.麺、3.スープ、4.トッピング</param>
	/// <param name="subCategory">Sub category.</param>
	/// <param name="itemId">Item identifier.</param>
	/// <param name="count">Count.</param>
	/// <param name="incremental">If set to <c>true</c> incremental.</param>
	public void UseItem(string category, string subCategory, string itemId, int count, bool incremental = false)
	{
		// The count is passed on with incremental false, so it is stored as the new held count.
		// The caller gives the remaining amount, not the amount used.
		this.GotItem(category, subCategory, itemId, count, false, false);
	}

	public long GetProperty(string property)
	{
		// Looks up a public property by name through reflection and returns -1 when none matches.
		System.Reflection.PropertyInfo pi = this.GetType().GetProperty(property);
		if (pi != null)
		{
			return System.Convert.ToInt64(pi.GetValue(this, null));
		}
		return -1;
	}

	public MissionStatusList MissionStatusList
	{
		get { return missionStatusList_; }
	}

	public long MissionClearCount
	{
		get
		{
			// An empty or missing list counts as 0 cleared missions.
			if (missionStatusList_ == null)
				return 0;

			long count = 0;
			foreach (UserItemMissionStatus item in missionStatusList_)
			{
				if (item.IsClear)
				{
					++count;
				}
			}
			return count;
		}
	}
}

/// <summary>
/// 全体的な情報を保持
/// </summary>
public class OperationStatus
{
	private int _loginBonusType;
	private int _loginBonusGold;
	private ItemBaseItem _loginBonusItem;
}
