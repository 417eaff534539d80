/*
 * Fetches the player's status with an empty request. Processing fills static properties covering
 * level and experience, guts, points, currencies, story progress, login and versus records, items
 * and stamina. Values are taken in one fixed sequence, so each assignment's position and its
 * reader type (string, int, bool or long) decide which returned value it receives.
 */
using UnityEngine;

// =============================================
// OperationGetStatus
// =============================================
public class APIOperationGetStatus : APIBase
{
	// =============================================

	public APIOperationGetStatus()
	{
	}

	/// <summary>
	/// API実行
	/// </summary>
	/// <param name="iHandler">受け取るハンドラ</param>
	public static APIOperationGetStatus Exec(IAPIBaseEventHandler iHandler)
	{
		// No parameters are passed. The returned instance is only a handle, and the status is read
		// from the static properties once the response has been processed.
		return Create<APIOperationGetStatus>(iHandler, CreateParams(new string[0]));
	}

	/// <summary>
	/// APIのURLを取得する
	/// </summary>
	protected override string GetUrl()
	{
		return URLs.AddHost("/ramen-game/operation/get_status.api");
	}

	/// <summary>
	/// 暗号化するかどうか
	/// </summary>
	protected override bool NeedEncoded()
	{
		return false;
	}

	/* 読み出し専用フィールド */
	public static string UserID 				{ get; private set; }
	public static int Level 					{ get; private set; }
	public static int Exp 						{ get; private set; }
	public static int BaseExp 					{ get; private set; }
	public static int NextExp 					{ get; private set; }
	public static bool DoLevelUp 				{ get; private set; }
	public static int OldLevel 					{ get; private set; }
	public static int Guts 						{ get; private set; }
	public static int MaxGuts 					{ get; private set; }
	public static int HelpPoint 				{ get; private set; }
	public static int EatingPoint 				{ get; private set; }
	public static int FriendBattlePoint 		{ get; private set; }
	public static int FriendCount 				{ get; private set; }
	public static long Gold 					{ get; private set; }
	public static int Coin 						{ get; private set; }
	public static int StoryProgress 			{ get; private set; }
	public static int ToppingSlotCount 			{ get; private set; }
	public static int ChiefShopID 				{ get; private set; }
	public static long LeftGutsRecoverTime 		{ get; private set; }
	public static int LoginedCount 				{ get; private set; }
	public static int LoginedRecord 			{ get; private set; }
	public static int VSWinTodayCount 			{ get; private set; }
	public static int VSWinningestTodayCount 	{ get; private set; }
	public static int VSWinningestCount 		{ get; private set; }
	public static int DailyRankingYesterday 	{ get; private set; }
	public static int TotalSalesYesterday 		{ get; private set; }
	public static int ClassOfYear 				{ get; private set; }
	public static int ThanksPoint				{ get; private set; }
	public static int SendNum					{ get; private set; }
	public static int ItemBoxNum				{ get; private set; }
	public static int Stamina					{ get; private set; }
	public static int StaminaMax				{ get; private set; }
	public static long NextStaminaAddTime		{ get; private set; }
	
	protected override void process()
	{
		// データ受け取り
		UserID = GetStrParam();
		// From here each line must use the reader matching that value's type. Swapping GetIntParam
		// for GetLongParam, or the reverse, would misread it and shift every later value.
		Level = GetIntParam();
		Exp = GetIntParam();
		BaseExp = GetIntParam();
		NextExp = GetIntParam();
		DoLevelUp = GetBoolParam();
		OldLevel = GetIntParam();
		Guts = GetIntParam();
		MaxGuts = GetIntParam();
		HelpPoint = GetIntParam();
		EatingPoint = GetIntParam();
		FriendBattlePoint = GetIntParam();
		FriendCount = GetIntParam();
		// Gold is a long read with GetLongParam, unlike Coin and the other counters, which are
		// int.
		Gold = GetLongParam();
		Coin = GetIntParam();
		StoryProgress = GetIntParam();
		ToppingSlotCount = GetIntParam();
		ChiefShopID = GetIntParam();
		// LeftGutsRecoverTime is read as a long, as is NextStaminaAddTime at the end of the
		// sequence.
		LeftGutsRecoverTime = GetLongParam();
		LoginedCount = GetIntParam();
		LoginedRecord = GetIntParam();
		VSWinTodayCount = GetIntParam();
		VSWinningestTodayCount = GetIntParam();
		VSWinningestCount = GetIntParam();
		DailyRankingYesterday = GetIntParam();
		TotalSalesYesterday = GetIntParam();
		ClassOfYear = GetIntParam();
		ThanksPoint = GetIntParam();
		SendNum = GetIntParam();
		ItemBoxNum = GetIntParam();
		Stamina = GetIntParam();
		StaminaMax = GetIntParam();
		NextStaminaAddTime = GetLongParam();
	}
}
