/*
 * Loads a list of trainings into static properties, each training holding a name and a list of
 * integer type and item id pairs. process reads TrainingNum, then for each training its name, its
 * ItemNum and that many pairs, so the read order must match the response.
 */
using System;

//ご当地食材取得APIクラス

public class APITrainingLocalIngredient : APIBase
{
	public static int TrainingNum		 		{ get; private set; }	//	トレーニング数
	public static TrainingItem[] TrainingItems	{ get; private set; }	//	トレーニングアイテム

	public APITrainingLocalIngredient():base()
	{
	}
	
	public static APITrainingLocalIngredient Exec(APIBase.IAPIBaseEventHandler iHandler)
	{
		return APIBase.Create<APITrainingLocalIngredient>(iHandler, APIBase.CreateParams());
	}

	protected override String GetUrl()
	{
		return URLs.AddHost("/ramen-game/training/local_ingredient.api");
	}

	protected override bool NeedEncoded()
	{
		return false;
	}
	
	protected override void process()
	{
		TrainingNum 		= GetIntParam();
		TrainingItems 		= new TrainingItem[TrainingNum];
		
		// For example, TrainingNum 2 with ItemNum 1 and 3 reads a name and one pair, then a name
		// and three pairs. At 0 the array is empty.
		for(int i = 0; i < TrainingNum; ++i)
		{
			TrainingItem item;
			
			item.TrainingName 	= GetStrParam();
			item.ItemNum 		= GetIntParam();
			item.Items			= new Item[item.ItemNum];
			
			for(int x = 0; x < item.ItemNum; ++x)
			{
				Item trainingItem;
				
				// Both ids here are read as ints, not strings.
				trainingItem.TypeId 	= GetIntParam();
				trainingItem.ItemId 	= GetIntParam();
				
				item.Items[x] = trainingItem;
			}
			
			TrainingItems[i] = item;
		}
	}
	
	public struct TrainingItem
	{
		public string 		TrainingName;
		public int			ItemNum;
		public Item[]		Items;
	}

	public struct Item
	{
		public int TypeId;
		public int ItemId;
	}
}
