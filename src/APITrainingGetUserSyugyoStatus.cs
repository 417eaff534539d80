/*
 * Loads the user's overall training status into static properties. It reads a fixed block of
 * counts, flags, dates and ids, then AreaFlagCount area flag items, then PrefFlagCount pref flag
 * items. process consumes values strictly by position, so the whole area list is read before
 * PrefFlagCount is reached. Each load overwrites every static value, and all instances share them.
 */
using System;

// 修業家ステイタスをロード

public class APITrainingGetUserSyugyoStatus : APIBase
{
	public static string	SeqId 				{ get; private set; }	//	修行ＩＤ
	public static int 		AreaClearCnt 		{ get; private set; }	//	地方クリアー数
	public static int 		PrefClearCnt 		{ get; private set; }	//	県クリアー数
	public static int 		PrefCmpClearCnt 	{ get; private set; }	//	難関クリアー数
	public static int 		AllTClearCnt 		{ get; private set; }	//	トレーニングクリアー数
	public static bool		IsClear 			{ get; private set; }	//	クリアーフラグ
	public static bool		IsCmpClear 			{ get; private set; }	//	難関クリアーフラグ
	public static long 		ClearDate 			{ get; private set; }	//	クリアー日時
	public static long 		CmpClearDate 		{ get; private set; }	//	難関クリアー日時
	public static int 		TrainingPoint 		{ get; private set; }	//	獲得ポイント
	public static bool		IsChallenge 		{ get; private set; }	//	挑戦中
	public static string	PrefId 				{ get; private set; }	//	挑戦のレベル
	public static long 		StartDate 			{ get; private set; }	//	挑戦の開始日時
	public static bool		IsRetrying 			{ get; private set; }	//	リトライ中
	public static string 	RetryPrefId 		{ get; private set; }	//	リトライのレベル
	public static long 		RetryStartDate 		{ get; private set; }	//	リトライの開始日時
	public static int 		AreaFlagCount 		{ get; private set; }	//	地方状態数
	public static int 		PrefFlagCount 		{ get; private set; }	//	県状態数
	
	public static AreaFlagItem[] AreaFlagItems	{ get; private set; }	//	地方状態アイテム
	public static PrefFlagItem[] PrefFlagItems	{ get; private set; }	//	県状態アイテム

	
	public APITrainingGetUserSyugyoStatus():base()
	{
	}
	
	public static APITrainingGetUserSyugyoStatus Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		// No request parameters are sent; the handler is passed straight to APIBase.Create.
		return APIBase.Create<APITrainingGetUserSyugyoStatus>(iHandler, APIBase.CreateParams());
	}
	
	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/training/get_user_syugyo_status.api");
	}
	
	protected override bool NeedEncoded()
	{
		return false;
	}
	
	/// <summary>
	/// The scalar reads mix string, int, bool and long, and each Get call must land on a value of
	/// its type at that position. One missing or extra read misaligns every field after it,
	/// including both counts.
	/// </summary>
	protected override void process()
	{
		SeqId 				= GetStrParam();
		AreaClearCnt 		= GetIntParam();
		PrefClearCnt 		= GetIntParam();
		PrefCmpClearCnt 	= GetIntParam();
		AllTClearCnt 		= GetIntParam();
		IsClear				= GetBoolParam();
		IsCmpClear 			= GetBoolParam();
		ClearDate 			= GetLongParam();
		CmpClearDate 		= GetLongParam();
		TrainingPoint 		= GetIntParam();
		IsChallenge 		= GetBoolParam();
		PrefId 				= GetStrParam();
		StartDate 			= GetLongParam();
		IsRetrying 			= GetBoolParam();
		RetryPrefId 		= GetStrParam();
		RetryStartDate 		= GetLongParam();
		// AreaFlagCount is read right after RetryStartDate and sizes AreaFlagItems. With 0 the
		// array is empty and the next value read is PrefFlagCount.
		AreaFlagCount 		= GetIntParam();
		
		AreaFlagItems 		= new AreaFlagItem[AreaFlagCount];
		for(int i = 0; i < AreaFlagCount; ++i)
		{
			// All seven fields are assigned before the local struct is copied into the array,
			// which C# requires. A field added to AreaFlagItem must be read here too.
			AreaFlagItem item;
			
			item.AreaId 			= GetStrParam();
			item.PrefClearCnt 		= GetIntParam();
			item.PrefCmpClearCnt	= GetIntParam();
			item.IsClear			= GetBoolParam();
			item.IsCmpClear 		= GetBoolParam();
			item.ClearDate 			= GetLongParam();
			item.CmpClearDate 		= GetLongParam();	
			
			AreaFlagItems[i] = item;
		}
		
		// PrefFlagCount follows the last area item. For example, AreaFlagCount 2 and PrefFlagCount
		// 3 read two seven-value area records and then three nine-value pref records.
		PrefFlagCount 		= GetIntParam();
		
		PrefFlagItems 		= new PrefFlagItem[PrefFlagCount];
		for(int i = 0; i < PrefFlagCount; ++i)
		{
			PrefFlagItem item;
			
			item.PrefId 			= GetStrParam();
			item.TClearCnt 			= GetIntParam();
			item.PrefIsClear 		= GetBoolParam();
			item.PrefIsCmpClear 	= GetBoolParam();
			item.PrefClearDate 		= GetLongParam();
			item.PrefCmpClearDate 	= GetLongParam();
			item.PrefCurrentTryNum 	= GetIntParam();
			item.PrefIsRetryClear	= GetBoolParam();
			item.PrefIsRetryCmpClear= GetBoolParam();
			
			PrefFlagItems[i] = item;
		}
	}
	
	/// <summary>
	/// Holds one area's clear counts, flags and dates. ClearDate and CmpClearDate keep the raw long
	/// values from the response.
	/// </summary>
	public struct AreaFlagItem
	{
		public string AreaId;
		public int PrefClearCnt;
		public int PrefCmpClearCnt;
		public bool IsClear;
		public bool IsCmpClear;
		public long ClearDate;
		public long CmpClearDate;	
	}

	/// <summary>
	/// Holds one pref's counts, flags, dates and try number, in the same order process reads them.
	/// </summary>
	public struct PrefFlagItem
	{
		public string PrefId;
		public int TClearCnt;
		public bool PrefIsClear;
		public bool PrefIsCmpClear;
		public long PrefClearDate;
		public long PrefCmpClearDate;
		public int PrefCurrentTryNum;
		public bool PrefIsRetryClear;
		public bool PrefIsRetryCmpClear;
	}
}
