/*
 * Loads the status for the one pref named by the pref_id passed to Exec. It stores a few header
 * values, then TrainingCount training items, each holding CondCount cond items, in static
 * properties. process reads by position, so its read order must match the response, and each load
 * replaces the previous values.
 */
using System;

//特定地域ステイタスのロード

public class APITrainingGetUserSyugyoPrefStatus : APIBase
{
	public static string		SeqId 					{ get; private set; }	//	修行ＩＤ
	public static string		PrefId 					{ get; private set; }	//	地域ＩＤ
	public static int			CurrentTryNum 			{ get; private set; }	//	修行家レベル
	public static bool			IsEnableRetry 			{ get; private set; }	//	リトライ可能
	public static int			TrainingCount 			{ get; private set; }	//	トレーニング数
	public static TrainingItem[] TrainingItems 			{ get; private set; }	//	トレーニングアイテム
	
	public APITrainingGetUserSyugyoPrefStatus():base()
	{
	}
	
	public static APITrainingGetUserSyugyoPrefStatus Exec(APIBase.IAPIBaseEventHandler iHandler, string pref_id)
	{
		// pref_id is the only request parameter and is sent under the key "pref_id".
		return APIBase.Create<APITrainingGetUserSyugyoPrefStatus>(iHandler, APIBase.CreateParams("pref_id", pref_id));
	}
	
	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/training/get_user_syugyo_pref_status.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
	
	protected override void process()
	{
		SeqId			= GetStrParam();
		PrefId 			= GetStrParam();
		CurrentTryNum 	= GetIntParam();
		IsEnableRetry	= GetBoolParam();
		TrainingCount 	= GetIntParam();
		// TrainingCount sizes the array and bounds the loop. At 0 the array is empty and nothing
		// more is read.
		TrainingItems 	= new TrainingItem[TrainingCount];
		for(int i = 0; i < TrainingCount; ++i)
		{
			TrainingItem item;
			
			item.TrainingId 	= GetStrParam();
			item.IsClear 		= GetBoolParam();
			item.ClearDate 		= GetLongParam();
			item.CondCount 		= GetIntParam();
			// CondCount is read per item and sizes that item's CondItems, so CondItems.Length
			// equals CondCount. For example, counts 2 and 0 give one item with two cond items and
			// one item with none.
			item.CondItems 		= new CondItem[item.CondCount];
			for(int x = 0; x < item.CondCount; ++x)
			{
				CondItem condItem;
				
				condItem.CondIdx	    = GetStrParam();
				condItem.CondClear		= GetBoolParam();
				condItem.CondCounter 	= GetIntParam();
				
				item.CondItems[x] = condItem;
			}
			
			TrainingItems[i] = item;
		}
	}
	
	public struct TrainingItem
	{
		public string 	TrainingId;
		public bool		IsClear;
		public long 	ClearDate;
		public int 		CondCount;
		
		public CondItem[] CondItems;
	}

	public struct CondItem
	{
		public string 	CondIdx;
		public bool 	CondClear;
		public int 		CondCounter;
	}
}
