/*
 * Fills the team ranking grid with one row per entry in items, taking a pooled row when one is
 * free and otherwise cloning the rankingUnit prefab. Each row shows the rank with its change since
 * yesterday, the team number and the points.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenTowerTeamRankingAdapter : LiteUIGridAdapter
{
	//---------------------------------------------------------------------------
	public GameObject rankingUnit = null;
	public List<APITowerGetTeamRanking.RankItem> items = new List<APITowerGetTeamRanking.RankItem> ();
	#region implemented abstract members of LiteUIGridAdapter
	public override Transform GetView (int position)
	{
		GameObject gObj;
		if (this.PoolIsEmpty()) {
			gObj = Instantiate(rankingUnit) as GameObject;
		} 
		else {
			// A reused row keeps its old contents, so both branches below rewrite every label and
			// the line sprite.
			gObj = PopFromPool();
		}


		string rankMark = string.Empty;
		int rankNum;
		// A YesterdayRank of 0 leaves the mark empty. Otherwise Rank minus YesterdayRank decides
		// the mark: rank 3 after 5 gives -2, shown as a blue ▲2; rank 7 after 4 gives 3, a red ▼3;
		// an unchanged rank gives (±0).
		if(items[position].YesterdayRank != 0) {
			rankNum = items[position].Rank - items[position].YesterdayRank;
			if(rankNum < 0) {
				rankNum *= -1;
				rankMark = "[0000FF](▲" + rankNum + ")";
			} else if(rankNum > 0) {
				rankMark = "[FF0000](▼" + rankNum + ")";
			} else if(rankNum == 0) {
				rankMark = "(±0)";
			}
		}
		// Only other teams' rows hide RankerSelf and use rnk_line1; the player's own team, matched
		// by SelfTeamId, gets rnk_line0.
		if (APITowerGetTeamRanking.SelfTeamId != items[position].TeamId) {
			gObj.transform.FindChild("RankerSelf").gameObject.SetActive(false);
			gObj.transform.FindChild("RankerRank").GetComponent<UILabel>().text = items[position].Rank +  "位" + rankMark;
			gObj.transform.FindChild("RankerName").GetComponent<UILabel>().text = " チームNo." + items[position].TeamId;
			gObj.transform.FindChild("RankerGold").GetComponent<UILabel>().text = items[position].WorkingPt.ToString() + "pt";
			gObj.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line1";
		}
		else {
			gObj.transform.FindChild("RankerRank").GetComponent<UILabel>().text = items[position].Rank +  "位" + rankMark;
			gObj.transform.FindChild("RankerName").GetComponent<UILabel>().text = " チームNo." + items[position].TeamId;
			gObj.transform.FindChild("RankerGold").GetComponent<UILabel>().text = items[position].WorkingPt.ToString() + "pt";
			gObj.transform.FindChild("RankerLine").GetComponent<UISprite>().spriteName = "rnk_line0";
		}

		if(gObj.GetComponent<UIPanel>()) {
			GameObject.Destroy(gObj.GetComponent<UIPanel>());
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
