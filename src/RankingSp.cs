/*
 * Shows a raid boss ranking. Showing the scene records the boss id from the packet and requests
 * its ranking. On success, the handler hides the transition and SetRanking builds a fresh rank
 * window, fills the header and adds the entries to the window's adapter. Hiding the scene destroys
 * the window.
 */
using UnityEngine;

public class RankingSp : SceneController, APIBase.IAPIBaseEventHandler 
{
	public GameObject unit;
	public GameObject rankWindow;
	public GameObject rankObject;
	public GameObject panels;
	public UIDragPanelContents dragField;

	public string RaidBossId;

	public UILabel eventName;
	public UISprite titleSprite;
	public UILabel userRank;
	public UILabel userName;
	public UILabel userGold;
	public UILabel userLevel;

	public RankingSpAdapter adapter;
	public UILabel messageLabel;
	
	protected override string GetSoundName()
	{
		return "bgm06_system";
	}
	
	public override void OnShowScene(RamenPacket packet)
	{
		// Without boss_rbid in the packet, the previous RaidBossId is kept.
		if (packet.ContainsKey ("boss_rbid")) {
			RaidBossId = packet.GetStringValue("boss_rbid", string.Empty);
		}

		init ();
	}
	
	public override void OnHideScene(RamenPacket packet)
	{
		ClearStatus ();
	}
	
	public override void ClearStatus ()
	{
		Destroy(rankObject);
	}

	void init() {
		APIBossManpkptRanking.Exec (this, RaidBossId);
	}

	/// <summary>
	/// Each call discards the old rank window, clones rankWindow under panels, and then connects
	/// the drag field and the adapter's main to the new copy.
	/// </summary>
	void RankFieldReset() {
		if (rankObject) {
			Destroy (rankObject);
		}
		rankObject = Instantiate (rankWindow) as GameObject;
		rankObject.transform.parent = panels.transform;
		rankObject.transform.localScale = Vector3.one;
		rankObject.transform.localPosition = new Vector3(0,-45,0);
		dragField.draggablePanel = rankObject.GetComponent<UIDraggablePanel> ();
		adapter = rankObject.GetComponent<RankingSpAdapter> ();
		adapter.main = this;
		adapter.ReloadItems ();

	}
	#region callback

	public void APIEventHandler (APIBase iSender, bool iSuccess)
	{
		// Failed requests do nothing here, so the transition is hidden only on success.
		if (iSender is APIBossManpkptRanking) {
			if (iSuccess) {
				Transition.Hide (0);
				SetRanking ();
			}
		}
	}
	
	#endregion
	
	#region button

	private void SetRanking(){
		RankFieldReset ();
		string strSelfRank;
		strSelfRank = APIBossManpkptRanking.SelfRank.ToString ();
		// A SelfRank of 0 shows an empty rank rather than 0位.
		if (strSelfRank == "0") {
			strSelfRank = string.Empty;
		} else {
			strSelfRank += "位";
		}

		// RBRankingType 1 selects the rnk_base4t_spguest title sprite; any other value uses
		// rnk_base4t.
		if(APIBossManpkptRanking.RBRankingType==1)
		{
			titleSprite.spriteName="rnk_base4t_spguest";
		}else{
			titleSprite.spriteName = "rnk_base4t";
		}
		eventName.text = APIBossManpkptRanking.RBEventName;
		userRank.text = strSelfRank;
		userName.text = StatusAccessor.Status.MyStatus.NickName;
		userGold.text = APIBossManpkptRanking.SelfManpkPt.ToString();
		if (APIBossManpkptRanking.SelfRbLevel > 0) {
			userLevel.text = APIBossManpkptRanking.SelfRbLevel.ToString ();
		} else {
			userLevel.text = "-";
		}

		for (int i = 0; i < APIBossManpkptRanking.RankingItems.Length; ++i) {
			adapter.items.Add(APIBossManpkptRanking.RankingItems[i]);
		}
		// An empty ranking list shows a message that nobody is ranked yet.
		if (APIBossManpkptRanking.RankingItems.Length == 0) {
			messageLabel.text = "現在誰もランクインしていません";
		} else {
			messageLabel.text = string.Empty;
		}
	}
	
	public void OnClose() //OnClose 
	{
		RemoveSelf (new RamenPacket (string.Empty, null));
	}
	
	public void OnPresent() //OnPresent
	{
		// The reward dialog opens only while no other dialog is showing.
		if(!DialogManager.Instance.IsShow){
			GameObject dialog = Instantiate (Resources.Load ("DialogBossReward")) as GameObject;
			dialog.GetComponent<DialogBossReward> ().initializeDialog (RaidBossId);
			DialogManager.Instance.Show (null, dialog, null, 0, false);
		}
	}
	
	#endregion
	
}
