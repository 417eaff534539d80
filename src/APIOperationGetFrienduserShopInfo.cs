/*
 * Asks for a friend user's shop info by shop id and stores each field of the reply in a static
 * property. process reads fourteen values in a fixed order, mixing strings and integers, with no
 * counts or lists.
 */
using UnityEngine;

public class APIOperationGetFrienduserShopInfo : APIBase
{
	public static APIOperationGetFrienduserShopInfo Exec(APIBase.IAPIBaseEventHandler iHandler, string shopid)
	{
		// The single parameter is sent as one key and value pair.
		return Create<APIOperationGetFrienduserShopInfo>(iHandler, CreateParams(new string[2] { "shopid", shopid }));
	}

	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_friend_user_shop_info.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}

	public static string FriendID
	{
		get;
		private set;
	}

	public static int FriendLevel
	{
		get;
		private set;
	}

	public static string FriendOriginalShopID
	{
		get;
		private set;
	}

	public static string FriendShopID
	{
		get;
		private set;
	}

	public static string ShopName
	{
		get;
		private set;
	}

	public static int ShopLevel
	{
		get;
		private set;
	}

	public static int ShopPopularity
	{
		get;
		private set;
	}

	public static string ShopLayoutID
	{
		get;
		private set;
	}

	public static string ShopData
	{
		get;
		private set;
	}

	public static int ClassOfYear
	{
		get;
		private set;
	}

	public static int VSWinTodayCount
	{
		get;
		private set;
	}

	public static int VSWinningestTodayCount
	{
		get;
		private set;
	}

	public static int VSWinningestCount
	{
		get;
		private set;
	}

	public static int DailyRankingYesterday
	{
		get;
		private set;
	}

	/// <summary>
	/// Each read consumes the next response value, so swapping an int read and a string read would
	/// misassign every later field.
	/// </summary>
	protected override void process()
	{
		FriendID = GetStrParam();
		FriendLevel = GetIntParam();
		FriendOriginalShopID = GetStrParam();
		FriendShopID = GetStrParam();
		ShopName = GetStrParam();
		ShopLevel = GetIntParam();
		ShopPopularity = GetIntParam();
		ShopLayoutID = GetStrParam();
		ShopData = GetStrParam();
		ClassOfYear = GetIntParam();
		VSWinTodayCount = GetIntParam();
		VSWinningestTodayCount = GetIntParam();
		VSWinningestCount = GetIntParam();
		DailyRankingYesterday = GetIntParam();
	}
}
