/*
 * Tower version of the ramen selling scene for one tower member, chosen by the key_tower_member
 * value, using a private one-slot RamenSlot built from APITowerGetStatus data instead of the
 * player's own. Editing pushes RamenEditorTowerNormal and returns through OnPopScene, which scraps
 * or restores the stashed slot. When the member is the player, the scene also lists tower labor
 * items with their bonus values. Selling goes through APITowerCheckToSellAll, and several server
 * replies run APITowerGetStatus again to refresh the slot.
 */
using TapjoyUnity;
using UnityEngine;
using System;

public class TowerSellingRamen : SceneController ,APIBase.IAPIBaseEventHandler{

	public RamenTowerMember _member;

	public DialogRamen dialog;
	public UIRamenSlot ramenSlot;

	public UILabel	mSellTimeText;

	public Transform		_scrollView;
	public GameObject 		_laborPrefab;
	public BoxCollider 		_boxCollider;
	public GameObject		_laborDescription;
	public UILabel			_description;

	private int slotNo_;
	
	static  TowerSellingRamen instance_;
	
	public static TowerSellingRamen Instance{
		get{
			return instance_;
		}
	}
	
	private bool isCompleted_;
	
	private long nowEpochTime_;

	/// <summary>
	/// Id of the member whose ramen is shown; compared with the player's RID to decide editing and
	/// the labor list.
	/// </summary>
	private string RId_;

	/// <summary>
	/// Created in OnShowScene only when a member with RId_ is found; button handlers and OnPopScene
	/// rely on it.
	/// </summary>
	RamenSlot ramenSlot_;
	
	// Use this for initialization
	void Start () {
		instance_ = this;
	}

	public override void OnPushScene(RamenPacket packet) {
		
		gameObject.SetActive(false);
	}

	public override void DoHideScene(RamenPacket packet) {
		if (packet.GetBoolValue("is_traverse", false) && isCompleted_ && !packet.ContainsKey("ramen_completed")) {
			packet.SetValue("ramen_completed", isCompleted_);
		}
	}
	
	public override void OnPopScene(RamenPacket packet) {
		gameObject.SetActive(true);
		
		bool ramenCompleted = packet.GetBoolValue("ramen_completed", false);
		// 連続作成
		bool byRamenCompleteContinuousMake = !string.IsNullOrEmpty(packet.GetStringValue("ramencompletecontinuousmake", string.Empty));
		
		// Latches the first reported completion so later exits keep forwarding it.
		if (!isCompleted_) {
			if (ramenCompleted) {
				isCompleted_ = true;
			}
		}
		
		if (ramenCompleted) {
			// Acts on the member's slot, not the player's global slot.
			ramenSlot_.Scrap();
			ramenSlot_.AddIgnore(slotNo_);
		} else {
			ramenSlot_.Restore();
		}
		
		if(byRamenCompleteContinuousMake){
			if (ramenCompleted) {
				Disabler.Show(true, true);
				// Continuous making refreshes from the tower status reply instead of leaving the
				// scene.
				APITowerGetStatus.Exec(this);
			}
		} else {
			PopSelf (packet);
		}
		if (ramenSlot!=null) {
			ramenSlot.Select(1);
		}
	}
	
	public void UpdateRamenSlot(){
		ramenSlot.UpdateRamenSlot (ramenSlot_, false);
	}
	
	public override void OnShowScene(RamenPacket packet) {
		TapjoyUnity.Tapjoy.TrackEvent ("Tower Ramen Offer");
		
		if (ramenSlot!=null) {
			RId_ = packet.GetStringValue("key_tower_member", string.Empty);
			for(int i=0, max= APITowerGetStatus.MemberNum; i< max;++i){
				APITowerGetStatus.Member member = APITowerGetStatus.Members[i];
				if(member.RId == RId_) {
					ramenSlot_ = new RamenSlot ();
					// An empty or "0" soup id means the member has no ramen, so the single slot is
					// filled with null.
					if(!string.IsNullOrEmpty (member.SoupId) && member.SoupId != "0") {
						ramenSlot_.Add (new SlotItemRamen(member));
					}
					else {
						ramenSlot_.Add ((SlotItemRamen)null);
					}
					// The third argument is true only when the member is the player.
					ramenSlot.SetRamenSlot (ramenSlot_, true, RId_ == StatusAccessor.Status.MyStatus.RID, OnSelected);
					ramenSlot.Reposition();
					ramenSlot.Select(1);
					break;
				}
			}
		}
		
		if (_member != null) {
			_member.Initialize (RId_);
		}

		// An empty RId_ never counts as the player, even if the player's RID were empty.
		bool isMe = !string.IsNullOrEmpty (RId_) && RId_ == StatusAccessor.Status.MyStatus.RID;

		_scrollView.gameObject.SetActive (isMe);
		_laborDescription.SetActive (isMe);

		if (isMe) {
			LaborWorkSlot slot = StatusAccessor.Status.MyStatus.TowerLaborWorkSlot;
			for(int i=0, iMax=slot.Count; i<iMax;++i) {
				SlotItemLaborWork item = slot[i];
				
				GameObject obj = UnityEngine.Object.Instantiate(_laborPrefab) as GameObject;
				if (obj == null) {
					continue;
				}
				obj.transform.SetParent (_scrollView);
				// Items sit 170 units apart and the collider widens to cover them: for the third
				// item (i = 2) x is 340, the collider is 510 wide and centred at 170.
				obj.transform.localPosition = new Vector3(170 * i,0);
				obj.transform.localScale = Vector3.one;
				int bonus = GetBonus ("6", item.ItemId);
				// A zero from GetBonus, meaning no matching build item, is shown as 10000.
				obj.GetComponent<ViewItemUnitBonus> ().initialize (false, "6", item.ItemId, bonus != 0 ? bonus : 10000, true);

				_boxCollider.size = new Vector3(170 * (i + 1),200);
				_boxCollider.center = new Vector3(85 * i,20);
			}

			_description.text = StatusAccessor.Status.ServerStatus.GetString ("tower_working_pt_desc", string.Empty);
		}

		Transition.Hide(500);
	}

	/// <summary>
	/// Linear search over the build items; returns the first match's MUL, or 0 when none matches.
	/// </summary>
	int GetBonus(string typeId, string itemId) {
		for (int i=0, iMax=APITowerGetStatus.BuildItems.Length; i<iMax;++i) {
			var item = APITowerGetStatus.BuildItems [i];
			if (item.TypeID == typeId && item.ItemID == itemId) {
				return item.MUL;
			}
		}
		return 0;
	}

	

	protected override string GetSoundName(){

		return "bgm06_system";
	}

	public void OnSelected(int slotNo) {
		slotNo_ = slotNo;
		Debug.LogWarning ("OnSelected " + slotNo);
		UpdateDialog (slotNo_);
	}
	
	private void NewRamen() {
		
		// スロットに平らな形で作りかけのラーメンが入る
		ramenSlot_.Stash(slotNo_);
		
		
		RamenPacket packet = new RamenPacket(string.Empty);
		packet.SetValue("ramen_slot_no", slotNo_);
		packet.SetValue("ramen_new", true);
		Loader.Instance.PushScene("RamenEditorTowerNormal", packet);
		
		V2Tutorial.Act("action_click_make_newramen");
	}
	
	public void OnPressButton(object value) {
		GameObject o = value as GameObject;
		if (o == null) {
			return;
		}
		
		switch (o.name) {
		case "btnNewRamen":
		{
			if (Comfirm())
			{
				// A slot with stock left needs confirmation before remaking, since its ingredients
				// are lost.
				SlotItemRamen ramen = ramenSlot_.GetRamen(slotNo_);
				if (ramen == null || ramen.IsSoldOut) {
					NewRamen();
				}
				else {
					QueryDialog.Show("このラーメンを作り直したいだと？\n作り直すとラーメンに使ったスープや麺、具材が全てなくなっちまうぜ！\n本当にいいのか？",
					                 (bool iPositive) => {
						if (iPositive) {
							NewRamen();
						}
					}, true);
				}
			}
		}
			break;
		case "btnSellingRamen":
		{
			SlotItemRamen ramen = ramenSlot_.GetRamen (slotNo_);
			if (ramen == null || ramen.IsSoldOut) {
				NetLog.Log.d("すでに売り切れています。");
			} else {
				// Sends no slot or shop id; the reply handler opens the sell dialog or reports
				// sold out.
				APITowerCheckToSellAll.Exec (this);
			}
			break;
		}
		case "btnSameRamen":
		{
			if (Comfirm())
			{
				RamenPacket packet = new RamenPacket(string.Empty);
				packet.SetValue("ramen_slot_no", slotNo_);
				packet.SetValue("ramen_new", false);
				Loader.Instance.PushScene("RamenEditorTowerNormal", packet);
				
				V2Tutorial.Act("action_click_make_newramen");
			}
		}
			break;
		case "Close":
			PopSelf (new RamenPacket( string.Empty ));
			break;
		}
	}
	
	private bool Comfirm()
	{
		MyStatus myStatus = StatusAccessor.Status.MyStatus;
		
		int soupCount = myStatus.ItemList.GetSoupCount();
		int noodleCount = myStatus.ItemList.GetNoodleCount();
		
		if (soupCount == 0)
		{
			if (myStatus.SoupSlot.HasCompleted)
			{
				DialogNoSoup.Show(true);
			}
			else
			{
				int emptySlot = myStatus.SoupSlot.GetEmptySlot();
				DialogNoSoup.Show(false, emptySlot);
			}
			return false;
		}
		else if(noodleCount == 0)
		{
			DialogNoNoodle.Show();
			return false;
		}
		return true;
	}
	
	private void PopSelf(RamenPacket packet) {
		if (isCompleted_ && !packet.ContainsKey("ramen_completed")) {
			packet.SetValue("ramen_completed", isCompleted_);
		}
		
		RemoveSelf(packet);
	}
	
	private void UpdateDialog(int slotNo) {
		
		if (dialog != null) {
			// Second argument is true only for the player's own member; the member id goes through
			// as the last argument.
			dialog.SetRamen(ramenSlot_.GetRamen(slotNo), RId_ == StatusAccessor.Status.MyStatus.RID, true, RId_);

			// 完売予想時間表示
			if (ramenSlot.RamenTotalSellCount() > 0) {
				for(int i=0;i<APITowerGetStatus.Members.Length;i++){
					// Sell-out time comes from the server's RamenSoldout for this member, shown
					// only while it lies in the future; otherwise the label keeps its previous
					// text.
					if(RId_ == APITowerGetStatus.Members[i].RId
						&&	APITowerGetStatus.Members[i].RamenSoldout > APIBase.GetEpochMillsAdjustServer())
					{
						mSellTimeText.text = "完売予想時間" + SGUtils.GetDateStrDayHourMinutesByMilliSeconds(APITowerGetStatus.Members[i].RamenSoldout);
					}
				}
			}
		}
	}
	
	#region 通信
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{
		Disabler.Hide();

		if (iSuccess == false) {
			// A sold-out error is the one failure with a follow-up: it tells the player and
			// reloads tower status so the slot shows current stock.
			if(iSender.ResultCode == ServerError.ERROR_TOWER_ALREADY_SOLD_OUT){
				MessageDialog.ShowMessage("すでに売り切れているよ！");
				APITowerGetStatus.Exec(this);
			}
			return;
		}

		string name = iSender.GetType().ToString();
		if (name == "APITowerGetStatus") {
			
			// Finds this scene's member, reloads the private slot from it, redraws, and resets the
			// base time.
			for(int i=0,max= APITowerGetStatus.MemberNum; i<max;++i){
				
				APITowerGetStatus.Member member = APITowerGetStatus.Members[i];
				
				if(member.RId == RId_){
					ramenSlot_.SetUpItems(member);
					ramenSlot.UpdateRamenSlot (ramenSlot_, false);
					UpdateDialog (slotNo_);
					nowEpochTime_ = APIBase.GetEpochMillsAdjustServer();
					break;
				}
			}
			
			
		}
		else if(name == "APITowerSellAllRamen")
		{

			StatusAccessor.Status.MyStatus.Coin = APISellAllRamen.TotalRacoin;
			StatusAccessor.Status.MyStatus.Gold = APISellAllRamen.UserGold;
			
			StatusAccessor.Status.MyStatus.Exp = APISellAllRamen.UserExp;
			StatusAccessor.Status.MyStatus.BaseExp = APISellAllRamen.UserLevelInfoBaseExp;
			StatusAccessor.Status.MyStatus.NextExp = APISellAllRamen.UserLevelInfoNextExp;
			StatusAccessor.Status.MyStatus.Level = APISellAllRamen.UserLevel;
			
			// Assigned last, so the coin total ends as the tower reply's value, replacing the one
			// copied above.
			StatusAccessor.Status.MyStatus.Coin = APITowerSellAllRamen.Racoin;
			
			DialogSellAllRamenComplete.Show();
			// Reloads status so the slot reflects the sale.
			APITowerGetStatus.Exec(this);
			
		}
		else if(name == "APITowerCheckToSellAll") {

			// A zero or negative count is treated as sold out with a status refresh, and no price
			// check is made.
			if(APITowerCheckToSellAll.RamenNum <= 0){
				
				MessageDialog.ShowMessage("すでに売り切れているよ！");
				APITowerGetStatus.Exec(this);
				
			}
			else{
				
				// Coins equal to the price are enough to open the sell-all dialog.
				if (StatusAccessor.Status.MyStatus.Coin >= APITowerCheckToSellAll.Price) {
					DialogTowerSellAllRamen.Show(this, true);
				} else {
					GameObject prefab = Instantiate(Resources.Load("DialogCoinNotEnought")) as GameObject;
					DialogManager.Instance.Show(prefab);
				}
			
			}
		}
		
	}
	#endregion
}
