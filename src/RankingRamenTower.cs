/*
 * Runs the tower event ranking scene, which has a team tab and a personal tab. Showing the scene
 * requests the user ranking. When that request succeeds, the handler requests the team ranking,
 * and when that one succeeds, Initialize fills the team grid and the header. The tab handlers then
 * switch which adapter is active and rewrite the header from the static results of the two ranking
 * requests.
 */
using UnityEngine;

public class RankingRamenTower : SceneController, APIBase.IAPIBaseEventHandler 
{
	public RamenTowerUserRankingAdapter userAdapter;
	public RamenTowerTeamRankingAdapter teamAdapter;
	public UISprite kojinTab;
	public UISprite teamTab;
	public UILabel userInfo;
	public UILabel userGold;
	public GameObject aggregate;

	/// <summary>
	/// The team tab starts selected, with its grid active and the personal grid hidden.
	/// </summary>
	void Start ()
	{
		kojinTab.spriteName = "rnk_base6tab1_1";
		teamTab.spriteName = "rnk_base6tab0_0";

		userAdapter.gameObject.SetActive (false);
		teamAdapter.gameObject.SetActive (true);

		aggregate.SetActive(false);
	}

	protected override string GetSoundName()
	{
		return "bgm06_system";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		if (APIBase.GetEpochMillsAdjustServer () < APITowerGetEvent.ResBeginDate && APIBase.GetEpochMillsAdjustServer () > APITowerGetEvent.EndDate) {
			aggregate.SetActive(true);
		}
		APITowerGetUserRanking.Exec (this, APITowerGetEvent.TowerEventId);
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
	}
	
	public override void OnPopScene(RamenPacket packet)
	{
	}
	
	public override void OnPushScene(RamenPacket packet)
	{
	}

	public void Initialize() {
		// Team items are appended to whatever the adapter already holds, and then the grid is
		// rebuilt.
		for (int i = 0; i < APITowerGetTeamRanking.RankItems.Length; ++i) {
			teamAdapter.items.Add (APITowerGetTeamRanking.RankItems [i]);
		}
		teamAdapter.ReloadItems ();

		// A SelfRank of 0 shows ---. Otherwise the change mark follows the same rule as the grid
		// rows, so rank 4 after 6 appends a blue ▲2.
		if (APITowerGetTeamRanking.SelfRank != 0) {
			userInfo.text = APITowerGetTeamRanking.SelfRank.ToString () + "位";

			int difRank;
			if(APITowerGetTeamRanking.SelfYesterdayRank != 0) {
				difRank = APITowerGetTeamRanking.SelfRank - APITowerGetTeamRanking.SelfYesterdayRank;
				if(difRank < 0) {
					difRank *= -1;
					userInfo.text += "[0000FF](▲" + difRank + ")";
				} else if(difRank > 0) {
					userInfo.text += "[FF0000](▼" + difRank + ")";
				} else if(difRank == 0) {
					userInfo.text += "(±0)";
				}
			}

		}else{
			userInfo.text = "---";
		}
		userInfo.text +=" チームNo."+ APITowerGetTeamRanking.SelfTeamId;

		userGold.text = APITowerGetTeamRanking.SelfWorkingPt.ToString();

		// The selected tab gets depth 50, so it draws above the other tab at depth 0.
		kojinTab.depth = 0;
		teamTab.depth = 50;

		Transition.Hide(0);
	}

	#region callback

	/// <summary>
	/// Failures other than ERROR_TOWER_NOT_ENTRY are ignored. That error closes the scene and shows
	/// a message that the event period has ended.
	/// </summary>
	public void APIEventHandler (APIBase iSender, bool iSuccess)
	{
		if (iSuccess) {
			if(iSender is APITowerGetUserRanking) {
				APITowerGetTeamRanking.Exec (this, APITowerGetEvent.TowerEventId);
			} else if (iSender is APITowerGetTeamRanking) {
				Initialize();
			}
		} else if (iSender.ResultCode == ServerError.ERROR_TOWER_NOT_ENTRY) {
			RemoveSelf (null);
			MessageDialog.ShowMessage ("イベント期間が終了しました", null, false, null);
		}
	}
	
	#endregion
	
	#region button

	/// <summary>
	/// Switches to the personal tab. The header shows the player's own rank or ---, their nickname,
	/// and the points from the user ranking result.
	/// </summary>
	public void OnKojin() {
		kojinTab.spriteName = "rnk_base6tab1_0";
		teamTab.spriteName = "rnk_base6tab0_1";
		
		kojinTab.depth = 50;
		teamTab.depth = 0;
		
		if (APITowerGetUserRanking.SelfRank != 0) {
			userInfo.text = APITowerGetUserRanking.SelfRank.ToString () + "位";
		}else{
			userInfo.text = "---";
		}
		userInfo.text += " " + StatusAccessor.Status.MyStatus.NickName;
		userGold.text = APITowerGetUserRanking.SelfWorkingPt.ToString();
		userAdapter.gameObject.SetActive (true);
		teamAdapter.gameObject.SetActive (false);

		// The personal grid is filled only the first time this tab opens; later switches reuse the
		// items already added.
		if (userAdapter.items.Count <= 0) {
						for (int i = 0; i < APITowerGetUserRanking.RankItems.Length; ++i) {
								userAdapter.items.Add (APITowerGetUserRanking.RankItems [i]);
						}
						userAdapter.ReloadItems ();
				}
	}
	
	public void OnTeam() {
		kojinTab.spriteName = "rnk_base6tab1_1";
		teamTab.spriteName = "rnk_base6tab0_0";
		
		kojinTab.depth = 0;
		teamTab.depth = 50;

		userAdapter.gameObject.SetActive (false);
		teamAdapter.gameObject.SetActive (true);

		if (APITowerGetTeamRanking.SelfRank != 0) {
			userInfo.text = APITowerGetTeamRanking.SelfRank.ToString () + "位";
			int difRank;
			if(APITowerGetTeamRanking.SelfYesterdayRank != 0) {
				difRank = APITowerGetTeamRanking.SelfRank - APITowerGetTeamRanking.SelfYesterdayRank;
				if(difRank < 0) {
					difRank *= -1;
					userInfo.text += "[0000FF](▲" + difRank + ")";
				} else if(difRank > 0) {
					userInfo.text += "[FF0000](▼" + difRank + ")";
				} else if(difRank == 0) {
					userInfo.text += "(±0)";
				}
			}
		}else{
			userInfo.text = "---";
		}
		userInfo.text +=" チームNo."+ APITowerGetTeamRanking.SelfTeamId;
		userGold.text = APITowerGetTeamRanking.SelfWorkingPt.ToString();

		userAdapter.gameObject.SetActive (false);
		teamAdapter.gameObject.SetActive (true);
	}
	
	public void OnClose() //OnClose 
	{
		RemoveSelf (null);
	}
	
	public void OnPresent() //OnPresent
	{
		// The reward dialog is loaded from Resources by name, initialized, and then handed to
		// DialogManager.
		GameObject dialog = Instantiate (Resources.Load ("DialogRamenTowerReward")) as GameObject;
		dialog.GetComponent<DialogRamenTowerReward> ().Initialize ();
		DialogManager.Instance.Show (null, dialog, null, 0, false);
	}
	
	#endregion
	
}
