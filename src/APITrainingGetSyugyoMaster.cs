/*
 * Reads a nested master-data response for a training sequence into static properties. It reads a
 * fixed block of sequence fields, then a counted list of areas, then a counted list of prefs; each
 * pref carries a counted list of trainings, and each training carries a counted list of conds.
 * Exec starts the request through APIBase.Create, and process then takes each value with a
 * sequential Get call, so the order of those calls must match the order of values in the response.
 * All results are static, so every instance shares them and each load overwrites the previous one.
 */
using System;

//修業家ロード
public class APITrainingGetSyugyoMaster : APIBase
{
	/// <summary>
	/// These values are shared by every caller and written only by process in this class, so they
	/// always hold whatever the most recent response carried.
	/// </summary>
	public static string SeqId { get; private set; }
	public static int TrainingType { get; private set; }
	public static string SeqTitle { get; private set; }
	public static string SeqDesc { get; private set; }
	public static long SeqEnd { get; private set; }
	public static string SeqTypeId { get; private set; }
	public static string SeqCateId { get; private set; }
	public static string SeqItemId { get; private set; }
	public static int SeqItemNum { get; private set; }
	public static string SeqCmpTypeId { get; private set; }
	public static string SeqCmpCateId { get; private set; }
	public static string SeqCmpItemId { get; private set; }
	public static int SeqCmpItemNum { get; private set; }
	public static int AreaNum { get; private set; }
	public static int PrefNum { get; private set; }

	/// <summary>
	/// Both arrays are sized in process from AreaNum and PrefNum, so after a load Areas.Length
	/// equals AreaNum and Prefs.Length equals PrefNum.
	/// </summary>
	public static Area[] Areas { get; private set; }
	public static Pref[] Prefs { get; private set; }

	public APITrainingGetSyugyoMaster():base()
	{
	}
	
	/// <summary>
	/// No extra request parameters are sent, and the returned instance is whatever APIBase.Create
	/// gives back for this handler.
	/// </summary>
	public static APITrainingGetSyugyoMaster Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return APIBase.Create<APITrainingGetSyugyoMaster>(iHandler, APIBase.CreateParams());
	}
	
	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/training/get_syugyo_master.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
	
	/// <summary>
	/// The Get calls pass no field names, so values are taken by position: inserting, removing or
	/// reordering one read shifts every later value into the wrong field. Each count read (AreaNum,
	/// PrefNum, TrainingNum, CondNum) decides how many records the following loop consumes before
	/// the next field is read.
	/// </summary>
	protected override void process()
	{
		SeqId 			= GetStrParam();
		TrainingType 	= GetIntParam();
		SeqTitle 		= GetStrParam();
		SeqDesc 		= GetStrParam();
		SeqEnd 			= GetLongParam();
		SeqTypeId 		= GetStrParam();
		SeqCateId 		= GetStrParam();
		SeqItemId 		= GetStrParam();
		SeqItemNum 		= GetIntParam();
		SeqCmpTypeId 	= GetStrParam();
		SeqCmpCateId 	= GetStrParam();
		SeqCmpItemId 	= GetStrParam();
		SeqCmpItemNum 	= GetIntParam();
		// AreaNum both sizes Areas and bounds the loop. With 0 the array is empty and the next
		// value read is PrefNum. A negative count makes the array allocation throw.
		AreaNum 		= GetIntParam();
		
		Areas = new Area[AreaNum];
		
		for(int i = 0; i < AreaNum; ++i)
		{
			// Every field of this local struct is assigned below before it is copied into
			// Areas[i], which C# requires. A field added to Area must therefore also be read here.
			Area area;
			
			area.AreaId 			= GetStrParam();
			area.AreaName 			= GetStrParam();
			area.BeginnersPrefId	= GetStrParam();
			area.AreaOpen			= GetLongParam();
			area.AreaCstart			= GetLongParam();
			area.AreaCend			= GetLongParam();
			area.AreaClose			= GetLongParam();
			area.AreaDesc			= GetStrParam();
			area.BeforeOpen			= GetStrParam();
			area.BeforeCamp			= GetStrParam();
			area.InCamp				= GetStrParam();
			area.AfterCamp			= GetStrParam();
			area.AfterClose			= GetStrParam();
			area.AreaTypeId			= GetStrParam();
			area.AreaCateId			= GetStrParam();
			area.AreaItemId			= GetStrParam();
			area.AreaItemNum		= GetIntParam();
			area.AreaCmpTypeId		= GetStrParam();
			area.AreaCmpCateId		= GetStrParam();
			area.AreaCmpItemId		= GetStrParam();
			area.AreaCmpItemNum		= GetIntParam();
			
			Areas[i] = area;
		}
		
		PrefNum = GetIntParam();
		Prefs = new Pref[PrefNum];
		for(int i = 0; i < PrefNum; ++i)
		{
			Pref pref;

			pref.PrefId 		= GetStrParam();
			pref.PrefName 		= GetStrParam();
			pref.PrefAreaId 	= GetStrParam();
			pref.PrefDesc 		= GetStrParam();
			pref.ClearNum 		= GetIntParam();
			pref.CmpClearNum	= GetIntParam();
			pref.CTypeId		= GetStrParam();
			pref.CCategoryId	= GetStrParam();
			pref.CItemId		= GetStrParam();
			pref.CNum			= GetIntParam();
			pref.CcTypeId		= GetStrParam();
			pref.CcCategoryId	= GetStrParam();
			pref.CcItemId		= GetStrParam();
			pref.CcNum			= GetIntParam();
			pref.MaxTryNum		= GetIntParam();
			
			// TrainingNum is read per pref, right after MaxTryNum, and sizes that pref's own
			// Trainings array. For example, PrefNum 2 with TrainingNum 3 and then 1 reads three
			// training records for the first pref and one for the second.
			pref.TrainingNum 	= GetIntParam();
			pref.Trainings 		= new Training[pref.TrainingNum];
			
			for(int x = 0; x < pref.TrainingNum; ++x)
			{
				Training training;
				
				training.TrainingId 	= GetStrParam();
				training.TrainingName 	= GetStrParam();
				training.TrainingDesc 	= GetStrParam();
				training.TrainingPoint 	= GetIntParam();
				training.IsAnd 			= GetBoolParam();
				
				// CondNum sits in the middle of a training record: its conds are read before
				// TTypeId, TCategoryId, TItemId and TNum, so those four values come after the last
				// cond.
				training.CondNum 		= GetIntParam();
				training.Conds 			= new Cond[training.CondNum];
				
				for(int y = 0; y < training.CondNum; ++y)
				{
					Cond cond;
					
					// Every cond value is kept as a string, including CondIdx and CondCount.
					cond.CondIdx 		= GetStrParam();
					cond.CondType 		= GetStrParam();
					cond.CondCount 		= GetStrParam();
					cond.CondTxt 		= GetStrParam();	
					
					training.Conds[y]	= cond;
				}
				
				training.TTypeId		= GetStrParam();
				training.TCategoryId	= GetStrParam();
				training.TItemId		= GetStrParam();
				training.TNum			= GetIntParam();
				
				pref.Trainings[x] = training;
			}
			
			Prefs[i] = pref;
		}
	}
	
	public struct Area
	{
		public string AreaId;
		public string AreaName;
		public string BeginnersPrefId;
		public long AreaOpen;
		public long AreaCstart;
		public long AreaCend;
		public long AreaClose;
		public string AreaDesc;
		public string BeforeOpen;
		public string BeforeCamp;
		public string InCamp;
		public string AfterCamp;
		public string AfterClose;
		public string AreaTypeId;
		public string AreaCateId;
		public string AreaItemId;
		public int AreaItemNum;
		public string AreaCmpTypeId;
		public string AreaCmpCateId;
		public string AreaCmpItemId;
		public int AreaCmpItemNum;
	}

	/// <summary>
	/// TrainingNum always equals Trainings.Length, because process sizes the array from it.
	/// </summary>
	public struct Pref
	{
		public string PrefId;
		public string PrefName;
		public string PrefAreaId;
		public string PrefDesc;
		public int ClearNum;
		public int CmpClearNum;
		public string CTypeId;
		public string CCategoryId;
		public string CItemId;
		public int CNum;
		public string CcTypeId;
		public string CcCategoryId;
		public string CcItemId;
		public int CcNum;
		public int MaxTryNum;
		public int TrainingNum;
		public Training[] Trainings;
	}

	/// <summary>
	/// CondNum always equals Conds.Length. IsAnd is the bool read just before CondNum.
	/// </summary>
	public struct Training
	{
		public string TrainingId;
		public string TrainingName;
		public string TrainingDesc;
		public int TrainingPoint;
		public bool IsAnd;
		public int CondNum;
		public Cond[] Conds;
		public string TTypeId;
		public string TCategoryId;
		public string TItemId;
		public int TNum;
	}

	public struct Cond
	{
		public string CondIdx;
		public string CondType;
		public string CondCount;
		public string CondTxt;
	}
}
