/*
 * Grid adapter that turns the rank, id, gold and name string arrays in items into row views,
 * reusing pooled rows when the pool has any. The player's own row is drawn with the plain name,
 * the self line sprite and an empty jump id, while every other row gets NGUI color markup on the
 * name and its user id on the RankingButton.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingAdapter : LiteUIGridAdapter
{
	public Ranking main;
	public GameObject rankingUnit;
	public List<string[]> items = new List<string[]>();
	
	/// <summary>
	/// Pooled rows keep state from earlier use, so every label, sprite and button id is written
	/// again on each call.
	/// </summary>
	public override Transform GetView(int position)
	{
		GameObject go;
		
		if (PoolIsEmpty())
		{
			go = Instantiate(rankingUnit) as GameObject;
		}
		else
		{
			go = PopFromPool();
		}

		go.transform.FindChild("RankerRank").GetComponent<UILabel>().text = items[position][0] + "位";
		go.transform.FindChild("RankerGold").GetComponent<UILabel>().text = items[position][2];
		
		if (StatusAccessor.Status.MyStatus.MUId != items[position][1])
		{
			go.transform.FindChild("RankerSelf").gameObject.SetActive(false);
			go.transform.FindChild("RankerName").GetComponent<UILabel>().text = "[0000FF]" + items[position][3];
			// Tapping this name sends the player to this user's page through RankingButton.
			go.transform.FindChild("RankerName").GetComponent<RankingButton>().userId = items[position][1];
			go.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line1";
		}
		else
		{
			go.transform.FindChild("RankerName").GetComponent<UILabel>().text = items[position][3];
			// An empty id makes RankingButton skip navigation, so tapping your own row does
			// nothing.
			go.transform.FindChild("RankerName").GetComponent<RankingButton>().userId = "";
			go.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line0";
			
			if (go.GetComponent<UIPanel>())
			{
				Destroy(go.GetComponent<UIPanel>());
			}
		}
		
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
