using System.Collections.Generic;

/// <summary>
/// Everything the client keeps about the logged-in user and the master data, filled by the
/// startup sync (Sender) and the scenes. Clear empties it for a new login.
/// </summary>
public class Status
{
	public Status()
	{
		Clear();
	}

	public MyStatus MyStatus { get; private set; }

	public ServerStatus ServerStatus
	{
		get { return ServerStatus.Instance; }
	}

	public Master Master { get; private set; }

	public BossStatus BossStatus { get; private set; }

	public TrainingStatus TrainingStatus { get; private set; }

	public MissionCounter MissionCounter { get; private set; }

	public FriendStatus FriendStatus { get; private set; }

	public Information Information { get; private set; }

	// お知らせバナー
	public List<APIUtilsGetBannerList.Banner> BannerList { get; private set; }

	// 大型バナー
	public List<APIUtilsGetBannerList.Banner> GachaBannerList { get; private set; }

	/// <summary>
	/// Master item of the category with the id, whatever its sub category; null when not found.
	/// </summary>
	public T GetItemInDictionary<T>(string iCategory, string iItemId) where T : ItemBaseItem
	{
		return Master.GetItem<T>(iCategory, iItemId);
	}

	public T GetItemInDictionary<T>(string iCategory, string iSubCategory, string iItemId) where T : ItemBaseItem
	{
		return Master.ItemList.GetItem<T>(iCategory, iSubCategory, iItemId);
	}

	public List<T> GetItemsInDictionary<T>(string iCategory, string iSubCategory) where T : ItemBaseItem
	{
		return Master.GetItems<T>(iCategory, iSubCategory);
	}

	/// <summary>
	/// Drops everything the last login loaded, the server settings included.
	/// </summary>
	public void Clear()
	{
		ServerStatus.ClearStatus();
		MyStatus = new MyStatus();
		Master = new Master();
		BossStatus = new BossStatus();
		TrainingStatus = new TrainingStatus();
		MissionCounter = new MissionCounter();
		FriendStatus = new FriendStatus();
		Information = new Information();
		BannerList = new List<APIUtilsGetBannerList.Banner>();
		GachaBannerList = new List<APIUtilsGetBannerList.Banner>();
	}
}
