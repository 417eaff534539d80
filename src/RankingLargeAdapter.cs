/*
 * Grid adapter for the prefecture ranking: it takes a pooled row or instantiates one, then passes
 * the id, nickname, rank and clear time of the matching entry to RankingLargeUnit.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingLargeAdapter : LiteUIGridAdapter
{
	public RankingLarge mMain;
	public GameObject mRankingUnit;
	public List<APITrainingGetPrefRanking.RankingItem> items = new List<APITrainingGetPrefRanking.RankingItem>();
	
	public override Transform GetView(int position)
	{
		GameObject go;
		
		if (PoolIsEmpty())
		{
			go = Instantiate(mRankingUnit) as GameObject;
		}
		else
		{
			go = PopFromPool();
		}
		
		go.GetComponent<RankingLargeUnit>().Initilalize(items[position].MUId, items[position].NickName, items[position].Rank, items[position].ClearDate);
		
		return go.transform;
	}
	
	public override int GetItemCount()
	{
		return items.Count;
	}
	
	public void ClearItems()
	{
		items.Clear();
	}
}
