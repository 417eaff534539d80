/*
 * Fills the personal ranking grid from items, reusing pooled rows or cloning rankingUnit. Each row
 * shows rank, points and nickname, and its name button carries the player id that
 * RankingTowerButton sends when the name is tapped.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenTowerUserRankingAdapter : LiteUIGridAdapter
{
	//---------------------------------------------------------------------------
	public GameObject rankingUnit = null;
	public List<APITowerGetUserRanking.RankItem> items = new List<APITowerGetUserRanking.RankItem> ();
	#region implemented abstract members of LiteUIGridAdapter
	public override Transform GetView (int position)
	{
		GameObject gObj;
		if (this.PoolIsEmpty()) {
			gObj = Instantiate(rankingUnit) as GameObject;
		} 
		else {
			gObj = PopFromPool();
		}

		// Rank and points are written the same way for every row, so they are set before the
		// own-row check.
		gObj.transform.FindChild("RankerRank").GetComponent<UILabel>().text = items[position].Rank.ToString()+"位";
		gObj.transform.FindChild("RankerGold").GetComponent<UILabel>().text = items[position].WorkingPt.ToString()+"pt";
		// The own row is found by comparing the player's RID with the entry's RId. Other rows get
		// a blue name from the NGUI [0000FF] color tag, a hidden RankerSelf marker and rnk_line1.
		if (StatusAccessor.Status.MyStatus.RID != items[position].RId) {
			gObj.transform.FindChild("RankerSelf").gameObject.SetActive(false);
			gObj.transform.FindChild("RankerName").GetComponent<UILabel>().text = "[0000FF]"+items[position].Nickname;
			gObj.transform.FindChild("RankerName").GetComponent<RankingTowerButton>().userId = items[position].RId;
			gObj.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line1";
		}
		else {
			// The own row clears the button's userId, so a reused pooled row does not keep another
			// player's id.
			gObj.transform.FindChild("RankerName").GetComponent<UILabel>().text = items[position].Nickname;
			gObj.transform.FindChild("RankerName").GetComponent<RankingTowerButton>().userId = "";
			gObj.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line0";
			// Only the own row has its UIPanel removed, and only if it has one.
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
