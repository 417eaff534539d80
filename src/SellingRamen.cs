/*
 * Scene that shows the player's ramen slots, starts a new or repeat ramen in the editor scene, and
 * sells a slot's remaining stock. Picking a slot calls back OnSelected, which stores the slot
 * number and refreshes the detail dialog. Pushing the editor hides this scene, and on return
 * OnPopScene scraps or restores the stashed slot according to the returned ramen_completed flag. A
 * completion is latched in isCompleted_ and copied into the packet when this scene leaves. Server
 * replies arrive through APIEventHandler, which branches on the sender's type name.
 */
using TapjoyUnity;
using UnityEngine;

public class SellingRamen : SceneController ,APIBase.IAPIBaseEventHandler{
	public DialogRamen dialog;
	public UIRamenSlot ramenSlot;

	public UILabel	mSellTimeText;

	private int slotNo_;
	
	static  SellingRamen instance_;

	public static SellingRamen Instance{
		get{
			return instance_;
		}
	}

	/// <summary>
	/// Set true after the first editor return that reports a completed ramen and never reset here,
	/// so later PopSelf and DoHideScene calls keep reporting it.
	/// </summary>
	private bool isCompleted_;

	/// <summary>
	/// Server-adjusted epoch milliseconds used as the base for the expected sell-out time;
	/// refreshed on show and after ramen values reload.
	/// </summary>
	private long nowEpochTime_;

	// Use this for initialization
	void Start () {
		instance_ = this;
		if (ramenSlot!=null) {
			ramenSlot.SetRamenSlot (StatusAccessor.Status.MyStatus.RamenSlot, true, true, OnSelected);
			ramenSlot.Reposition();
		}
	}

	public override void OnPushScene(RamenPacket packet) {

		gameObject.SetActive(false);
	}

	public override void DoHideScene(RamenPacket packet) {
		// Forwards the completion only when the hide is part of a traverse and the packet carries
		// no value yet, so a flag already set elsewhere wins.
		if (packet.GetBoolValue("is_traverse", false) && isCompleted_ && !packet.ContainsKey("ramen_completed")) {
			packet.SetValue("ramen_completed", isCompleted_);
		}
	}

	public override void OnPopScene(RamenPacket packet) {
		gameObject.SetActive(true);

		MyStatus myStatus = StatusAccessor.Status.MyStatus;

		bool ramenCompleted = packet.GetBoolValue("ramen_completed", false);
		// 連続作成
		bool byRamenCompleteContinuousMake = !string.IsNullOrEmpty(packet.GetStringValue("ramencompletecontinuousmake", string.Empty));

		if (!isCompleted_) {
			if (ramenCompleted) {
				isCompleted_ = true;
				NetLog.Log.w ("Update");
			}
		}
		
		// NewRamen stashed the slot before the editor opened; a completed ramen discards that
		// stash and marks the slot ignored, otherwise Restore puts the previous contents back.
		if (ramenCompleted) {
			myStatus.RamenSlot.Scrap();
			myStatus.RamenSlot.AddIgnore(slotNo_);
		} else {
			myStatus.RamenSlot.Restore();
		}

		// Any non-empty value under this key means the editor asked to keep making ramen: stay
		// here and reload slot values from the server; otherwise leave and pass the packet on.
		if(byRamenCompleteContinuousMake){
			if (ramenCompleted) {
				Disabler.Show(true, true);
				// Input stays blocked until APIEventHandler hides the Disabler when the reply
				// arrives.
				APIOperationGetRamenValue.Exec(this, int.Parse(myStatus.ShopStatus.ShopID));
			}
		} else {
			PopSelf (packet);
		}
		if (ramenSlot!=null) {
			ramenSlot.Select(1);
		}
	}

	public void UpdateRamenSlot(){
		ramenSlot.UpdateRamenSlot (StatusAccessor.Status.MyStatus.RamenSlot, false);
	}

	public override void OnShowScene(RamenPacket packet) {
		
		DebugUtils.Assert(packet != null , "");

		int selectRamen = packet.GetIntValue("ramen_slot_no", 0);
		DebugUtils.Assert(selectRamen > 0 , "");

		nowEpochTime_ = APIBase.GetEpochMillsAdjustServer();

		if (ramenSlot!=null) {
			ramenSlot.Select(selectRamen);
		}
		if (ramenSlot.RamenTotalSellCount() > 0) {
			// Remaining count times the server's per-item pace gives seconds, scaled to
			// milliseconds: 30 ramen at pace 60 gives now plus 1,800,000 ms, half an hour ahead.
			mSellTimeText.text = "完売予想時間" + SGUtils.GetDateStrDayHourMinutesByMilliSeconds (nowEpochTime_ + ramenSlot.RamenTotalSellCount () * ServerStatus.Instance.GetInt ("sales_pace_in_logout", 0) * 1000);
		} else {
			// With nothing left to sell, an empty first slot reads as no ramen made yet; a filled
			// one reads as sold out.
			if(ramenSlot.RamenSlot.GetRamen(1) == null){
				mSellTimeText.text = "ラーメンを作ってね";
			}
			else{
				mSellTimeText.text = "ラーメンは完売しました";
			}
		}
		StatusAccessor.Status.MyStatus.RamenSlot.ClearIgnore ();

		Transition.Hide(500);
	}

	protected override string GetSoundName(){
		return "bgm01_base_rough";
	}

	public void OnSelected(int slotNo) {
		slotNo_ = slotNo;
		UpdateDialog (slotNo_);
	}
	
	private void NewRamen() {
		
		// スロットに平らな形で作りかけのラーメンが入る
		StatusAccessor.Status.MyStatus.RamenSlot.Stash(slotNo_);
		
		RamenPacket packet = new RamenPacket(string.Empty);
		packet.SetValue("ramen_slot_no", slotNo_);
		packet.SetValue("ramen_new", true);
		Loader.Instance.PushScene("RamenEditor", packet);

		V2Tutorial.Act("action_click_make_newramen");
	}

	public void OnPressButton(object value) {
		GameObject o = value as GameObject;
		switch (o.name) {
		case "btnNewRamen":
		{
			// Comfirm shows a shortage dialog and returns false when soup or noodles run out, so
			// no editor opens.
			if (Comfirm())
			{
				SlotItemRamen ramen = StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(slotNo_);
				// An empty or sold-out slot is replaced at once; a slot still holding stock is
				// remade only after the player confirms losing its ingredients.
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
			SlotItemRamen r = StatusAccessor.Status.MyStatus.RamenSlot.GetRamen (slotNo_);
			if (r == null || r.IsSoldOut) {
				NetLog.Log.d("すでに売り切れています。");
			} else {
				APICheckSellAllRamen.Exec (this, StatusAccessor.Status.MyStatus.ShopID, r.SlotNo);
			}
			break;
		case "btnSameRamen":
		{
			if (Comfirm())
			{
				RamenPacket packet = new RamenPacket(string.Empty);
				packet.SetValue("ramen_slot_no", slotNo_);
				packet.SetValue("ramen_new", false);
				Loader.Instance.PushScene("RamenEditor", packet);

				V2Tutorial.Act("action_click_make_newramen");
			}
		}
			break;
		case "Close":
			PopSelf (new RamenPacket( string.Empty ));
			break;
		}
	}

	/// <summary>
	/// Soup is checked before noodles, so with both at zero only the soup dialog appears; that
	/// dialog varies by whether a soup slot has finished soup, else it gets the empty slot.
	/// </summary>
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
		// Each exit through here carries the latched completion to the scene below unless the
		// packet already names one.
		if (isCompleted_ && !packet.ContainsKey("ramen_completed")) {
			packet.SetValue("ramen_completed", isCompleted_);
		}
		
		RemoveSelf(packet);
	}
	
	private void UpdateDialog(int slotNo) {

		if (dialog != null) {
			dialog.SetRamen(StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(slotNo), true, false,string.Empty);
			// 完売予想時間表示
			if (ramenSlot.RamenTotalSellCount() > 0) {
				mSellTimeText.text = "完売予想時間" + SGUtils.GetDateStrDayHourMinutesByMilliSeconds (nowEpochTime_ + ramenSlot.RamenTotalSellCount () * ServerStatus.Instance.GetInt ("sales_pace_in_logout", 0) * 1000);
			}
		}
	}

	#region 通信
	public void APIEventHandler(APIBase iSender, bool iSuccess)
	{

		// Called before the success check so the input block is lifted on failure as well.
		Disabler.Hide();
		if (iSuccess == false) {
			return;
		}

		if (iSender.GetType().ToString() == "APIOperationGetRamenValue") {


			MyStatus myStatus = StatusAccessor.Status.MyStatus;
			myStatus.RamenSlot.SetUpItems(false);
			ramenSlot.UpdateRamenSlot (myStatus.RamenSlot, false);
			UpdateDialog (slotNo_);
			nowEpochTime_ = APIBase.GetEpochMillsAdjustServer();


		}
		else if(iSender.GetType().ToString() == "APISellAllRamen")
		{
			// The sold slot's count is zeroed locally, then coins, gold, experience and level are
			// copied from the sell reply.
			StatusAccessor.Status.MyStatus.RamenSlot.GetRamen(APISellAllRamen.SlotNum).Count = 0;
			
			ramenSlot.UpdateRamenSlot (StatusAccessor.Status.MyStatus.RamenSlot, false);
			UpdateDialog (APISellAllRamen.SlotNum);
			
			StatusAccessor.Status.MyStatus.Coin = APISellAllRamen.TotalRacoin;
			StatusAccessor.Status.MyStatus.Gold = APISellAllRamen.UserGold;
			
			StatusAccessor.Status.MyStatus.Exp = APISellAllRamen.UserExp;
			StatusAccessor.Status.MyStatus.BaseExp = APISellAllRamen.UserLevelInfoBaseExp;
			StatusAccessor.Status.MyStatus.NextExp = APISellAllRamen.UserLevelInfoNextExp;
			StatusAccessor.Status.MyStatus.Level = APISellAllRamen.UserLevel;

			// 完売予想時間表示
			if (ramenSlot.RamenTotalSellCount() > 0) {
				mSellTimeText.text = "完売予想時間" + SGUtils.GetDateStrDayHourMinutesByMilliSeconds (nowEpochTime_ + ramenSlot.RamenTotalSellCount () * ServerStatus.Instance.GetInt ("sales_pace_in_logout", 0) * 1000);
			} else {
				if(ramenSlot.RamenSlot.GetRamen(1) == null){
					mSellTimeText.text = "ラーメンを作ってね";
				}
				else{
					mSellTimeText.text = "ラーメンは完売しました";
				}
			}

			DialogSellAllRamenComplete.Show();
			
		}
		else if(iSender.GetType().ToString() == "APICheckSellAllRamen" ) {
			if (StatusAccessor.Status.MyStatus.Coin >= APICheckSellAllRamen.Price) {
				DialogSellAllRamen.Show(this, false);
			} else {
				GameObject prefab = Instantiate(Resources.Load("DialogCoinNotEnought")) as GameObject;
				DialogManager.Instance.Show(prefab);
			}
		}
		
	}
	#endregion
}
