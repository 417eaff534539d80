/*
 * Holds the slot lists for ramen and labor workers, each built from API response data held in
 * static members. LaborWorkSlot fills a worker deck either from the deck data or from the edited
 * worker order, and IsChange compares it with that order by position. RamenSlot keeps the ramen
 * shop slots, where slot number n sits at index n-1, and handles sales made while logged out:
 * SaveSales stores a timestamp and per-slot sell counts in PlayerPrefs, and LoadSales, run at the
 * end of SetUpItems, restores them, simulates further sales for the elapsed time, credits gold and
 * experience, and always deletes the stored entry. A stash holds one ramen taken out of its slot,
 * and an ignore list excludes slots from selling.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class BattleRamenSlot : List<SlotItem>
{
	/// <summary>
	/// Rebuilds the list as a copy of the player's current ramen slot contents, null slots
	/// included.
	/// </summary>
	public void initialize(){
		Clear();
		RamenSlot ramenSlot = StatusAccessor.Status.MyStatus.RamenSlot;
		int count = ramenSlot.Count;
		for(int i=0;i<count;i++){
			SlotItemRamen item = ramenSlot[i];
			Add(item);
		}
	}
}

public class LaborSlot : List<ItemBaseItem>
{
}

public class LaborWorkSlot : List<SlotItemLaborWork>
{
	public bool isSpDeck = false;
	public bool isTowerDeck = false;

	public int SlotCount { get; private set; }
	public bool IsChanged{get;set;}

	/// <summary>
	/// isSpDeck takes priority, so with both flags set index 1 is used; with neither, deck 0.
	/// </summary>
	public int getDeckIndex(){
		int deckIndex = 0;
		if(isSpDeck){
			deckIndex = 1;
		}else if(isTowerDeck){
			deckIndex = 2;
		}
		return deckIndex;
	}

	public void SetUpItems()
	{
		Clear();
	
		APILaborWorkerInfoAll.LaborItem[] items = APILaborWorkerInfoAll.DeckItems[getDeckIndex()].LaborItems;

		for (int i = 0, I = items.Length; i < I; ++i) {
				Add( new SlotItemLaborWork(i + 1, items[i]) );
		}
		IsChanged = true;
	}

	/// <summary>
	/// Order follows APILaborEditWorker.Instances; instances with no match in the full labor list
	/// are skipped, so slot numbers stay contiguous from 1.
	/// </summary>
	public void ChangeLabors()
	{
		Clear();
		
		int slotNo = 1;
		for(int j=0;j<APILaborEditWorker.Instances.Length;j++){
			for (int i = 0, I = APILaborAllLaborInfoWithSkill.LaborItems.Length; i < I; ++i) {
				if(APILaborAllLaborInfoWithSkill.LaborItems[i].InstanceId == APILaborEditWorker.Instances[j].InstanceId){
					Add( new SlotItemLaborWork(slotNo, APILaborAllLaborInfoWithSkill.LaborItems[i]) );
					slotNo++;
				}
			}
		}
		IsChanged = true;
	}
	
	public bool IsChange{
		get{
			// No edited order counts as unchanged, while a length difference or any id differing
			// at the same position counts as changed.
			if(APILaborEditWorker.Instances == null){
				Debug.LogWarning("IsChange 1");
				return false;
			}
			
			if(APILaborEditWorker.Instances.Length != Count){
				Debug.LogWarning ("IsChange 2");
				Debug.LogWarning ( APILaborEditWorker.Instances.Length.ToString () + "!=" + this.Count.ToString() );
				return true;
			}
			
			for (int i = 0, I = Count; i < I; ++i) {
				if(APILaborEditWorker.Instances[i].InstanceId != this[i].InstanceId){
					Debug.LogWarning("IsChange 3");
					return true;
				}
			}
			Debug.LogWarning ("IsChange 4");
			return false;
		}
	}
}

public class RamenSlot : List<SlotItemRamen>
{
	public int SlotCount { get; set; }
	public int Level { get; set; }
	public long Gold { get; set; }
	public int Coin { get; set; }
	public int BossOdds { get; private set; }
	public int BossEscapeTime { get; private set; }

	/// <summary>
	/// Ramen removed from its slot by Stash, kept so it can be restored, scrapped or reported by
	/// GetSales.
	/// </summary>
	private SlotItemRamen stash_ = null;
	private long salesInLogout_ = 0;
	private long expInLogout_ = 0;
	private long lastSave_ = 0;
	/// <summary>
	/// Cleared after the first SetUpItems call, so LoadSales credits saved sell counts to gold and
	/// experience only on that first call.
	/// </summary>
	bool isFirst = true;
	/// <summary>
	/// Slot numbers excluded from sales in LoadSales and from SoldOutTime.
	/// </summary>
	private List<int> ignoreSlotIds_ = new List<int>();

	public void SetUpItems(bool isClearIgnore = true)
	{
		SlotCount = APIOperationGetRamenValue.SlotNum;
		Level     = APIOperationGetRamenValue.SlotOpenLv;
		Gold      = APIOperationGetRamenValue.SlotOpenGold;
		Coin      = APIOperationGetRamenValue.SlotOpenCoin;
		BossOdds  = APIOperationGetRamenValue.BossOdds;
		BossEscapeTime = APIOperationGetRamenValue.BossEscapeTime;
	
		// The list only grows to SlotCount by padding with nulls; it never shrinks here.
		if (SlotCount > Count) {
			for (int i = Count, I = SlotCount; i < I; ++i) {
				NetLog.Log.d("APIOperationGetRamenValue add");
				Add (null);
			}
		}

		APIOperationGetRamenValue.RamenItem[] items = APIOperationGetRamenValue.RamenItems;
		
		for (int i = 0, I = APIOperationGetRamenValue.SlotSize; i < I; ++i) {
			APIOperationGetRamenValue.RamenItem item = items [i];
			
			// A slot that still holds the same ramen id keeps its object and only has its
			// parameters refreshed; otherwise the slot at SlotNum-1 gets a new item.
			SlotItemRamen ramen = GetRamen (item.SlotNum);
			if (ramen != null && ramen.ItemId == item.RamenId) {
				NetLog.Log.d("APIOperationGetRamenValue update itemId " + item.RamenId);
				ramen.SetParams ( item );
			} else {
				NetLog.Log.d("APIOperationGetRamenValue new itemId " + item.RamenId);
				this [item.SlotNum - 1] = new SlotItemRamen (item);
			}
		}

		LoadSales();

		if (isClearIgnore) {
			ClearIgnore();
		}

		isFirst = false;
	}

	public void SetUpItems(APITowerGetStatus.Member member)
	{
		Clear();
		if (!string.IsNullOrEmpty (member.SoupId ) && member.SoupId != "0"){
			Add(new SlotItemRamen( member ));
		}else{
			Add (null);
		}
	}
	
	public bool HasSales
	{
		get { return PlayerPrefs.HasKey ("Sales"); }
	}

	/// <summary>
	/// Writes only when no "Sales" entry exists, so an earlier snapshot stays until LoadSales
	/// deletes it; e.g. time 1000 and ramen "A" in slot 2 with 5 sold gives "1000,A,2,5".
	/// </summary>
	public void SaveSales()
	{
		try{
			NetLog.Log.d("***** SaveSales *****");
			if (!PlayerPrefs.HasKey ("Sales")) {
				string save = string.Empty;

				lastSave_ = APIBase.GetEpochMillsAdjustServer();
				save = lastSave_.ToString () + ",";
				NetLog.Log.d("Save time : " + save);
				for (int i = 0, I = Count; i < I; ++i) {
					SlotItemRamen ramen = this [i];
					if (ramen != null && !ramen.IsEmpty) {
						save += ramen.ItemId + "," + ramen.SlotNo + "," + ramen.SellCount + ",";
						NetLog.Log.d("Save itemId : " + ramen.ItemId + " slotNo : " + ramen.SlotNo + " sellCount : " + ramen.SellCount);
					}
				}
				if (save.Length > 0) {
					save = save.Substring (0, save.Length - 1);
				}
				PlayerPrefs.SetString ("Sales", save);
				PlayerPrefs.Save ( );
			}
		}catch (Exception e){
			NetLog.Log.w (e);
		}
	}


	
	public void LoadSales()
	{
		try{
			if (PlayerPrefs.HasKey ("Sales")) {
				string load = PlayerPrefs.GetString ("Sales");
				string[] salesList = load.Split (',');
				DebugUtils.Assert (salesList != null && salesList.Length > 0, string.Empty);
				long time; 
				if (salesList == null || salesList.Length == 0 || !long.TryParse (salesList [0], out time)) {
					time = 0;
				}
					NetLog.Log.d("***** LoadSales *****");
					NetLog.Log.d("Load time : " + time);
				
				// Fields after the timestamp are read as itemId, slotNo, sellCount triples; a
				// saved count is applied only when the same ramen id is still in that slot.
				for (int i = 1, I = salesList.Length; i < I; i += 3) {
					string itemId = salesList [i];
					int slotNo = int.Parse (salesList [i + 1]);
					int sellCount = int.Parse (salesList [i + 2]);
					NetLog.Log.d("Load itemId : " + itemId + " slotNo : " + slotNo + " sellCount : " + sellCount);
					if (!IsIgnore (slotNo)) {
						SlotItemRamen ramen = GetRamen (slotNo);
						if ( ramen != null && ramen.ItemId == itemId ) {
							ramen.SellCount = sellCount;
							ramen.Count -= sellCount;
							if(isFirst && sellCount > 0){
								MyStatus ms = StatusAccessor.Status.MyStatus;
								ms.Gold += sellCount * (ramen.SellPrice + ramen.SalesBonus);
								ms.Exp += sellCount * (ramen.Exp + ramen.ExpBonus);
							}
						} else {
							NetLog.Log.d("Load itemId : Unmatch");
						}
					}
				}

				// 売上計算
				long diff = APIBase.GetEpochMillsAdjustServer () - (time+ (3*60*1000)); // 180000
				salesInLogout_ = 0;
				expInLogout_ = 0;
				if ( diff > 0 ) {
					float interval = ServerStatus.Instance.GetFloat ("sales_pace_in_logout", 0f);
					// A zero server pace falls back to 60 seconds per bowl before the selling rate
					// is applied.
					if (Mathf.Abs (interval) < float.Epsilon) {
						interval = 60;
					}

					interval *= SGUtils.SellingRamenRate();

					long sum = (long)(diff / (interval * 1000));
					int[] count = new int[Count];
					NetLog.Log.d("time "+diff+ " count "+sum);
					
					long total = sum;

					// Sales go round-robin across the eligible slots, one per slot per pass, until
					// sum runs out or nothing sellable is left. Mission progress is credited with
					// the bowls actually sold after this loop.
					while (sum > 0) {
						bool tmp = false;
						foreach (SlotItemRamen ramen in this) {
							if ( ramen != null && !ramen.IsEmpty && !ramen.IsSoldOut && !IsIgnore( ramen.SlotNo ) ) {
								count [ramen.SlotNo - 1]++;
								ramen.Count -= 1;
								ramen.SellCount += 1;
								salesInLogout_ += ramen.SellPrice + ramen.SalesBonus;
								expInLogout_ += ramen.Exp + ramen.ExpBonus;
								StatusAccessor.Status.MyStatus.Gold += ramen.SellPrice + ramen.SalesBonus;
								StatusAccessor.Status.MyStatus.Exp += ramen.Exp + ramen.ExpBonus;
								tmp = true;
								sum--;
							}
							if(sum == 0){
								break;
							}
						}
						if(!tmp){
							break;
						}
					}
					// Only bowls actually sold are reported; e.g. 10 allowed but only 7 left
					// leaves sum at 3 and reports 7.
					Mission.Instance.SoldRamen((int)(total - sum));
				}
  			}
		}catch (Exception e){
			NetLog.Log.w (e);
		}finally{
			// The saved entry is removed even when parsing throws, so the same sales are never
			// applied twice.
			if (PlayerPrefs.HasKey ("Sales")) {
				PlayerPrefs.DeleteKey ("Sales");
				PlayerPrefs.Save();
			}
		}
	}

	/// <summary>
	/// Estimated seconds until everything sellable is gone: 180 plus one pace interval per
	/// remaining bowl, e.g. 5 bowls at 60 gives 480.
	/// </summary>
	public int SoldOutTime
	{
		get {
			int interval = ServerStatus.Instance.GetInt ("sales_pace_in_logout", 0);
			if (interval == 0) {
				interval = 60;
			}
			int sum = 0;
			foreach (SlotItemRamen ramen in this) {
				if ( ramen != null && !ramen.IsEmpty && !ramen.IsSoldOut && !IsIgnore( ramen.SlotNo ) ) {
					sum += ramen.Count;
				}
			}
			return 180 + (sum * interval);
		}
	}

	/// <summary>
	/// The slot is set to null, so GetRamen no longer finds that ramen until Restore puts it back
	/// at its own SlotNo.
	/// </summary>
	public void Stash(int slotNo)
	{
		stash_ = GetRamen (slotNo);
		SetRamenAt (slotNo, null);
	}

	public void Restore()
	{
		if (stash_ != null) {
			SetRamenAt (stash_.SlotNo, stash_);
			stash_ = null;
		}
	}

	public SlotItemRamen GetStash()
	{
		return stash_;
	}

	public void Scrap()
	{
		if (stash_ != null) {
			stash_.Count = 0;
			stash_ = null;
		}
	}

	public long SalesInLogout
	{
		get { return salesInLogout_; }
	}

	public long ExpInLogout
	{
		get { return expInLogout_; }
	}
	
	public void ClearSales()
	{
		foreach (  SlotItemRamen ramen in this) {
			if ( ramen != null && !ramen.IsEmpty ) {
				ramen.SellCount = 0;
			}
		}
		if (stash_ != null) {
			stash_.SellCount = 0;
		}
		salesInLogout_ = 0;
		expInLogout_ = 0;
		ClearIgnore();
	}
	
	/// <summary>
	/// Each entry packs slot number and count as SlotNo * 10000 + count, e.g. slot 3 with 12 sold
	/// gives 30012; forceAll reports remaining Count instead of SellCount, but the stash always
	/// reports SellCount. Returns null when the total is zero unless acceptZero is set.
	/// </summary>
	public int[] GetSales( bool acceptZero = false, bool forceAll = false )
	{
		int[] apiCodeArray;
		List<SlotItemRamen> check = new List<SlotItemRamen> ();
		foreach (SlotItemRamen ramen in this) {
			if ( ramen != null && !ramen.IsEmpty ) {
				if ((!forceAll && ramen.SellCount > 0) || (forceAll && ramen.Count > 0)) {
					check.Add (ramen);
				}
			}
		}
		NetLog.Log.d("stash : "+(stash_ == null ? "NO" : "YES"));
		apiCodeArray = new int[check.Count + (stash_ == null ? 0 : 1)];
		
		int sumSellCount = 0;
		int idx = 0;
		foreach (SlotItemRamen ramen in check) {
			apiCodeArray [idx++] = ramen.SlotNo * 10000 + (!forceAll ? ramen.SellCount : ramen.Count);
			sumSellCount += !forceAll ? ramen.SellCount : ramen.Count;
		}
		
		if (stash_ != null) {
			apiCodeArray [idx] = stash_.SlotNo * 10000 + stash_.SellCount;
			NetLog.Log.d("stash : "+stash_.SlotNo + " count " + stash_.SellCount);
			sumSellCount += stash_.SellCount;
		}
		
		return (sumSellCount > 0 || acceptZero) ? apiCodeArray : null;
	}

	/// <summary>
	/// Searches by the item's SlotNo rather than by index and returns null when no item has that
	/// number.
	/// </summary>
	public SlotItemRamen GetRamen(int slotNo)
	{
		return Find (delegate(SlotItemRamen ramen) {
			return (ramen != null && ramen.SlotNo == slotNo);
		});
	}

	public void SetRamenAt(int slotNo, SlotItemRamen item)
	{
		// Slot numbers are 1-based and must already exist in the list; the item's SlotNo is
		// updated to match its new position.
		DebugUtils.Assert (slotNo >= 1 && this.Count >= slotNo, string.Empty);
		this [slotNo - 1] = item;
		if (item != null) {
			item.SlotNo = slotNo;
		}
	}

	public SlotItemRamen GetRandomRamen()
	{
		if (Count > 0) {
			// Random.Range with int bounds excludes the maximum, so this picks a slot number from
			// 1 to Count; an empty slot yields null.
			return GetRamen (UnityEngine.Random.Range (0, Count) + 1);
		}

		return null;
	}

	public bool HasRamen()
	{
		foreach (SlotItemRamen item in this) {
			if (item != null) {
				return true;
			}
		}
		return false;
	}

	public void AddIgnore(int slotNo)
	{
		if (!IsIgnore (slotNo)) {
			ignoreSlotIds_.Add (slotNo);
		}
	}

	public void ClearIgnore()
	{
		ignoreSlotIds_.Clear ();
	}

	private bool IsIgnore(int slotNo)
	{
		foreach (int id in ignoreSlotIds_) {
			if (id == slotNo) {
				return true;
			}
		}
		return false;
	}
}
