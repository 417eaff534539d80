/*
 * Fills the raid boss ranking grid from items, reusing pooled rows or cloning rankingUnit. Each
 * row shows rank, points, level and name. RankingSp adds the items and sets main.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingSpAdapter : LiteUIGridAdapter
{
	//---------------------------------------------------------------------------
	public RankingSp main=null;
	public GameObject rankingUnit = null;
	public List<APIBossManpkptRanking.RankingItem> items = new List<APIBossManpkptRanking.RankingItem> ();

	#region implemented abstract members of LiteUIGridAdapter
	public override Transform GetView (int position)
	{
		GameObject gObj;
		// A reused row keeps its old contents, so both branches below rewrite the name, the button
		// id and the line sprite.
		if(this.PoolIsEmpty()) {
			gObj = Instantiate(rankingUnit) as GameObject;
		} 
		else {
			gObj = PopFromPool();
		}
		
		gObj.transform.FindChild("RankerRank").GetComponent<UILabel>().text = items[position].Rank.ToString()+"位";
		gObj.transform.FindChild("RankerGold").GetComponent<UILabel>().text = items[position].ManpkPt.ToString()+"pt";
		// A level of 0 or less shows -, so level 0 gives - and level 12 gives 12.
		if (items [position].Level > 0) {
			gObj.transform.FindChild("RankerLevel").GetComponent<UILabel>().text = items[position].Level.ToString();
		} else {
			gObj.transform.FindChild("RankerLevel").GetComponent<UILabel>().text = "-";
		}
		// Rows are matched to the player by MUId. Only other players' rows get an id set on
		// RankingSpButton; the own row gets an empty one.
		if (StatusAccessor.Status.MyStatus.MUId != items[position].MUId) {
			// Other players' rows hide RankerSelf, get a blue name from the NGUI color tag and use
			// rnk_line1. The own row uses rnk_line0 and loses its UIPanel if it has one.
			gObj.transform.FindChild("RankerSelf").gameObject.SetActive(false);
			gObj.transform.FindChild("RankerName").GetComponent<UILabel>().text = "[0000FF]"+items[position].Name;
			gObj.transform.FindChild("RankerName").GetComponent<RankingSpButton>().userId = items[position].MUId;
			gObj.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line1";
		}
		else {
			gObj.transform.FindChild("RankerName").GetComponent<UILabel>().text = items[position].Name;
			gObj.transform.FindChild("RankerName").GetComponent<RankingSpButton>().userId = "";
			gObj.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line0";
			if(gObj.GetComponent<UIPanel>()) {
				GameObject.Destroy(gObj.GetComponent<UIPanel>());
			}
		}
		
		return gObj.transform;
	}
	
	public override int GetItemCount ()
	{
		return items.Count;
	}
	#endregion
	
	#region extention
	public void ClearItems()
	{
		items.Clear ();
		
	}
	#endregion

	//---------------------------------------------------------------------------
}
