/*
 * Holds one bowl being built in the ramen editor: a soup, a noodle and a list of topping spots,
 * each with a status, a place number, a rotation and a draw order (ZIndex). Placing a topping
 * takes two steps: preparePlaceNumber tags a free spot with a place number, then addToppingSozai
 * attaches the topping to the spot holding that number. removePlaceData packs filled spots toward
 * the front of the list. The totals, price, effect multipliers and the bowl limit change only when
 * calcparam runs, and calcparam also clamps ZaikoCount before the consume and mission methods read
 * it. The make* methods flatten filled spots into strings or arrays, and initWithClientDataString
 * rebuilds soup, noodle and toppings from the comma-and-hash form.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Only spots whose Status is FILLED count as used toppings. Every loop below skips the other
/// states, so a spot can keep a stale PlaceNumber or item reference without affecting totals or
/// serialization.
/// </summary>
public class RamenEditorPlacementDataSet
{
	protected string _ramenName	= string.Empty;

	public UserItemSoup _soupSozaiData;
	public UserItemNoodle _noodleSozaiData;
	public List<RamenEditorSozaiPlaceData> _toppingSozaiPlaceDataList;
	public const int PLACE_COUNT = 19;

	/// <summary>
	/// The cap on filled spots, checked by addToppingSozai and isUsedFull. It is separate from the
	/// list length, because the addBuySlot, addLevelRequire and addComingSoon methods append spots
	/// without changing it.
	/// </summary>
	private int _maxSlot;
	/// <summary>
	/// Draw-order counter. moveFront and getFrontZIndex increment it before use, so each issued
	/// ZIndex is higher than the previous one. calcparam rewinds it to the highest ZIndex among
	/// filled spots.
	/// </summary>
	private int _zindexcount = 0;
    /// <summary>
    /// Scratch value rewritten on every getUsedCount call.
    /// </summary>
    private int _usedcount = 0;

	/// <summary>
	/// Stored through ErrorMessage. Among the shown methods, only addToppingSozai writes it,
	/// setting SLOT_IS_FULL when it refuses a placement.
	/// </summary>
	public enum ERR{
		OK,
		SLOT_IS_FULL,
		PUT_PLACE_EXIST
	}

	//oudated
	public int SlotNumber = 1;

	private ERR _errorMessage;

	/// <summary>
	/// Planned number of bowls. addRamen raises it, calcparam lowers it to SmallestPartsCount, and
	/// comsumeItemFromMylist and sendIDSToMission read it.
	/// </summary>
	private int _zaikoCount = 0;

	/// <summary>
	/// Bowls the scarcest part allows, as computed by calcparam. A topping with HasCount 7 placed
	/// in two spots allows floor(7/2) = 3.
	/// </summary>
	private int _smallestPartsCount = 0;

	private int _smallestPartsHaveCount = 0;

	private string _smallestPartsName = string.Empty;

	private string _smallestPartsType = string.Empty;

	/// <summary>
	/// Rebuilt from zero by calcparam, except when forceHyouka makes calcparam return early.
	/// </summary>
	public int totalAjiNiku;
	public int totalAjiGyokai;
	public int totalAjiYasai;
	public int totalKonomiAbura;
	public int totalKonomiKoku;
	public int totalKonomiShigeki;
	public int totalPrice = 0;

	public string RamenID = string.Empty;

	/// <summary>
	/// Starting ceiling for calcparam's smallest-part search. With plenty of stock the bowl limit
	/// is 200 unless setMaximumRamenHaisuuAmount changes it.
	/// </summary>
	private int maximumRamenHaisuuAmount = 200;

	/// <summary>
	/// These start at 1.0. calcparam writes 1.0 back whenever no placed item contributes a
	/// multiplier.
	/// </summary>
	public float totalMotenashiMiltiplier = 1.0f;
	public float totalDemaeMiltiplier = 1.0f;
	public float totalTowerBossMiltiplier = 1.0f;
	public float totalTowerNormalMiltiplier = 1.0f;

	/// <summary>
	/// When true, calcparam returns at once and every total keeps its last value.
	/// </summary>
	public bool forceHyouka = false;

	// ボス戦に使われる効果アイテム一覧
	public APIBossBossList.EffectItem[] effectiveItemsForBoss;
	/// <summary>
	/// Stays null until setEffectiveitemTower assigns it. The constructor fills the boss list, but
	/// not this one.
	/// </summary>
	public APITowerGetStatus.EffectItem[] effectiveItemsForTowerBoss;

	public bool OriginalNameEntered = false;

	/// <summary>
	/// makeOmakase sets this once it finishes; the constructor sets it false.
	/// </summary>
	public bool isMadeWithOmakase = false;


	/// <summary>
	/// Creates inslot topping spots with Ids 0 to inslot-1. The boss effect list is read for the
	/// current boss phase, or set to an empty array when there is no boss, so isEffectiveItem and
	/// getEffectiveItemMultiplyer can loop over it without a null check.
	/// </summary>
	public RamenEditorPlacementDataSet(int inslot=4)	//becarefull!!!!
	{
		_maxSlot = inslot;
		_soupSozaiData = null;
		_noodleSozaiData = null;
		_toppingSozaiPlaceDataList = new List<RamenEditorSozaiPlaceData>();

		isMadeWithOmakase = false;

		for(int i=0; i<inslot; i++)
		{
			RamenEditorSozaiPlaceData wfx = new RamenEditorSozaiPlaceData();
			wfx.Id = i;
			_toppingSozaiPlaceDataList.Add(wfx);
			
			if( _maxSlot <= i )
			{
				wfx.setUnavailable();
			}
		}

		// ボス戦に使われる効果アイテムを取得する
		if (StatusAccessor.Status.BossStatus.GetCurrentBoss() != null)
		{
			effectiveItemsForBoss = StatusAccessor.Status.BossStatus.GetCurrentBoss().GetEffectItems(StatusAccessor.Status.BossStatus.Phase);
		}
		else
		{
			effectiveItemsForBoss = new APIBossBossList.EffectItem[0];
		}
	}


	public void setEffectiveitemTower(APITowerGetStatus.EffectItem[] effectItems){
		effectiveItemsForTowerBoss = effectItems;
	}


	/// <summary>
	/// Numbers every spot 1..Count in list order and overwrites earlier place numbers; four spots
	/// get 1, 2, 3, 4.
	/// </summary>
	public void prepareForMotenashi()
	{
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			_toppingSozaiPlaceDataList[i].PlaceNumber = i+1;
		}
	}

	public void prepareForDemae()
	{

	}

	/// <summary>
	/// Debug text with one "placeNumber[Status]/" entry per spot, in any state.
	/// </summary>
	public string slotDump()
	{
		string retstr = string.Empty;
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			retstr += _toppingSozaiPlaceDataList[i].PlaceNumber.ToString() + "[" + _toppingSozaiPlaceDataList[i].Status.ToString() + "]" + "/";
		}

		return retstr;
	}

	/// <summary>
	/// Debug text: soup and noodle names, then each filled topping as
	/// "index:placeNumber[Status]name" on its own line.
	/// </summary>
	public string dumpUsage()
	{
		string retstr = string.Empty;
		if( _soupSozaiData != null )
		retstr += _soupSozaiData.Soup.ItemName + "\n";
		if( _noodleSozaiData != null )
		retstr += _noodleSozaiData.Noodle.ItemName + "\n";

		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			if( (int)_toppingSozaiPlaceDataList[i].Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			retstr +=  i.ToString() + ":" +  _toppingSozaiPlaceDataList[i].PlaceNumber.ToString() + "[" + _toppingSozaiPlaceDataList[i].Status.ToString() + "]"  + (_toppingSozaiPlaceDataList[i].Sozaidataref ).Topping.ItemName + "\n";
		}
		
		return retstr;
	}

	/// <summary>
	/// Returns true when a spot received n. With slotnum -1 it returns false if no spot is
	/// AVAILABE. Otherwise slotnum must be a valid list index, or the indexer throws.
	/// </summary>
	public bool preparePlaceNumber( int n, int slotnum = -1 )
	{
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			// Clearing free spots to -1 first keeps a number left from an earlier call from being
			// matched again by addToppingSozai. With statuses FILLED, AVAILABE, AVAILABE and n =
			// 5, the second spot ends up with 5 and the third with -1.
			if( spdata.Status == RamenEditorSozaiPlaceData.STATUS.AVAILABE )
				spdata.PlaceNumber = -1;
		}

		bool retbool = false;

		if( slotnum == -1 )
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];

			if( spdata.Status == RamenEditorSozaiPlaceData.STATUS.AVAILABE )
			{ 
				spdata.PlaceNumber = n; 
				retbool = true;
				break;
			}
		}
		else
		{
			// Forces this spot back to AVAILABE, whatever its status was. initWithClientDataString
			// relies on this to claim spots by index.
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[ slotnum ];
			spdata.PlaceNumber = n; 
			spdata.Status = RamenEditorSozaiPlaceData.STATUS.AVAILABE;
			
			retbool = true;
		}

		return retbool;
	}

	/// <summary>
	/// Returns the lowest positive place number that no filled spot uses; for example with 1, 2
	/// and 4 taken it returns 3. The 1000-pass limit stops the loop if the list never settles.
	/// </summary>
	public int getAvailablePlaceNumber()
	{
		int n = 1;
		int looper = 1000; // 安全策
		bool mustLooping = true;
		while (mustLooping == true)
		{
			mustLooping = false;
			// Each pass rescans the whole list, because raising n can collide with a spot already
			// passed. For filled numbers 2 then 1: the first pass skips 2 and bumps n to 2 at the
			// 1; the second pass hits 2 and bumps n to 3; the third pass finds no match.
			for (int i = 0 ; i < _toppingSozaiPlaceDataList.Count ; i++)
			{
				RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
				if( spdata.Status == RamenEditorSozaiPlaceData.STATUS.FILLED )
					if( spdata.PlaceNumber == n )
				{ //do not use this number;
					mustLooping = true;
					n++;
				}
			}

			looper--;
			if (looper < 0)
			{
				mustLooping = false;
			}
		}
		return n;
	}

	/// <summary>
	/// Only FILLED spots count, so a free spot that preparePlaceNumber tagged with n does not make
	/// n used.
	/// </summary>
	public bool isPlaceNumberUsed(int n)
	{
		bool retbool = false;
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( spdata.Status == RamenEditorSozaiPlaceData.STATUS.FILLED )
				if ( spdata.PlaceNumber == n ) { retbool = true; }
		}

		return retbool;
	}

	/// <summary>
	/// Adds cnt to every matching part: soup, noodle and each filled topping spot. Soup and noodle
	/// are read without a null check, so both must be set.
	/// </summary>
	public void addBuySozai(string id,int cnt)
	{
		if( _soupSozaiData.Id == id )
			_soupSozaiData.HasCount = _soupSozaiData.HasCount + cnt;

		if( _noodleSozaiData.Id == id )
			_noodleSozaiData.HasCount = _noodleSozaiData.HasCount + cnt;

		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( spdata.Status == RamenEditorSozaiPlaceData.STATUS.FILLED )
				if( spdata.Sozaidataref.Id == id )
			{ 
					spdata.Sozaidataref.HasCount = spdata.Sozaidataref.HasCount + cnt; 
			}
		}
	}

	/// <summary>
	/// Only raises the planned bowl count; calcparam clamps it to what the ingredients allow.
	/// </summary>
	public void addRamen(int n)
	{
		_zaikoCount += n;
	}

	/// <summary>
	/// Lowers stock for n bowls and floors each count at 0. Soup and noodle each lose n.
	/// </summary>
	public void consumeSozai(int n)
	{
		if( _soupSozaiData != null )
		{
			_soupSozaiData.HasCount -= n;
			if( _soupSozaiData.HasCount < 0 ) { _soupSozaiData.HasCount = 0; }
		}
		
		if( _noodleSozaiData != null )
		{
			_noodleSozaiData.HasCount -= n;
			if( _noodleSozaiData.HasCount < 0 ) { _noodleSozaiData.HasCount = 0; }
		}

		// Per-Id total usage: n times the number of filled spots holding that Id. A topping Id in
		// two spots with n = 3 maps to 6.
		Dictionary<string,int> idict = new Dictionary<string, int>();

		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			if( (int)_toppingSozaiPlaceDataList[i].Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];

			if( idict.ContainsKey( spdata.Sozaidataref.Id ) )
			{
				int zcount = idict[spdata.Sozaidataref.Id];
				zcount += n;
				idict[ spdata.Sozaidataref.Id ] = zcount;
			}
			else
			{
				idict[ spdata.Sozaidataref.Id ] = n;
			}
		}

		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			if( (int)_toppingSozaiPlaceDataList[i].Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			UserItemTopping utdata = spdata.Sozaidataref;

			// Each filled spot subtracts the full total for its Id from the item it references.
			utdata.HasCount = utdata.HasCount - idict[ utdata.Id ];
			
			if( utdata.HasCount < 0 ) { utdata.HasCount = 0; }
		}
	}

	/// <summary>
	/// Reports each part's remaining count to MyStatus.UseItem as HasCount minus the planned bowls.
	/// With HasCount 10 and ZaikoCount 4, it passes 6. Soup and noodle must be set. Each filled
	/// spot triggers its own call, so a topping placed twice is reported twice with the same count.
	/// </summary>
	public void comsumeItemFromMylist()
	{
		StatusAccessor.Status.MyStatus.UseItem(
				"3",
				_soupSozaiData.ItemSubCategory,
				_soupSozaiData.ItemId,
				_soupSozaiData.HasCount - _zaikoCount,
				false
		);
		StatusAccessor.Status.MyStatus.UseItem(
				ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.NOODLE),
				_noodleSozaiData.ItemSubCategory,
				_noodleSozaiData.ItemId,
				_noodleSozaiData.HasCount - _zaikoCount,
				false
		);

		for( int i = 0 ; i < _toppingSozaiPlaceDataList.Count ; i++ )
		{
			if( (int)_toppingSozaiPlaceDataList[i].Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			UserItemTopping utdata = spdata.Sozaidataref;

			int mycount = 0;
			for( int j = 0 ; j < _toppingSozaiPlaceDataList.Count ; j++ )
			{
				RamenEditorSozaiPlaceData wpdata = _toppingSozaiPlaceDataList[j];
				if( (int)wpdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
					continue;
				if( wpdata.Sozaidataref.ItemId == utdata.ItemId )
					mycount += _zaikoCount;				
			}

			// 現時点の石付きトッピング（わーい！メレンゲだぁ～）とかを扱う_toppingSozaiPlaceDataListであっても、効力は購入した時点でサーバー保存されているトッピングの持数までしか反映できないので、念のため保存されている持数も取得する
			UserItemTopping savedUtdata = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>( utdata.ItemId );
			// A topping missing from the stored item list is logged and skipped, and the loop
			// moves on.
			if (savedUtdata == null)
			{
				NetLog.Log.w("UserItemTopping tdata not found: " + utdata.ItemName + "(" + utdata.ItemId + ")");
				continue;
			}
			
			StatusAccessor.Status.MyStatus.UseItem(
					ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.TOPPING),
					savedUtdata.ItemSubCategory,
					utdata.ItemId,
					savedUtdata.HasCount - _zaikoCount,
					false
			);
		}
		return;
	}

	public void setMaximumRamenHaisuuAmount(int n)
	{
		maximumRamenHaisuuAmount = n;
	}

	public void dumpEffectiveItem()
	{
	}

	/// <summary>
	/// Linear scan of the boss effect list; true on the first ItemId match.
	/// </summary>
	public bool isEffectiveItem(string itemID)
	{
		for (int i = 0; i < effectiveItemsForBoss.Length; i++) {
			APIBossBossList.EffectItem effectItem = effectiveItemsForBoss[i];

			if (effectItem.ItemId == itemID) {
				return true;
			}
		}
		return false;
	}


	public bool isEffectiveItemTower(string itemID)
	{
		for(int i = 0 ; i < effectiveItemsForTowerBoss.Length ; i++)
		{
			APITowerGetStatus.EffectItem effectItem = effectiveItemsForTowerBoss[i];
			if(effectItem.ItemId == itemID)
			{
				return true;
			}
		}
		return false;
	}


	/// <summary>
	/// Scans the first BuildItemNum entries of the static tower build list.
	/// </summary>
	public bool isBuildItemTower(string itemID)
	{
		for(int i=0 ; i<APITowerGetStatus.BuildItemNum ; i++)
		{
			APITowerGetStatus.BuildItem buildItem = APITowerGetStatus.BuildItems[i];
			if( buildItem.ItemID == itemID ) 
				return true;
		}

		return false;
	}

	/// <summary>
	/// For the case labels "4", "1" and "2", returns true if any item of the selected delivery is
	/// found in master data as a topping, a soup or a noodle respectively. Any other type string
	/// returns false.
	/// </summary>
	public bool hasItemInDemaeitem(string itemType){
		bool returnValue = false;

		switch (itemType) {// compare as string
		case "4": 
			for (int i = 0; i < DeliveryManager.Instance.SelectedDeliveryItem.Items.Length; i++) {
				if(StatusAccessor.Status.Master.GetItem<ItemTopping>(ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.TOPPING), DeliveryManager.Instance.SelectedDeliveryItem.Items[i].ItemId) != null){
					returnValue = true;
				}
			}
			break;
		case "1": 
			for (int i = 0; i < DeliveryManager.Instance.SelectedDeliveryItem.Items.Length; i++) {
				if(StatusAccessor.Status.Master.GetItem<ItemSoupRecipe>(ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.SOUP), DeliveryManager.Instance.SelectedDeliveryItem.Items[i].ItemId) != null){
					returnValue = true;
				}
			}
			break;
		case "2": 
			for (int i = 0; i < DeliveryManager.Instance.SelectedDeliveryItem.Items.Length; i++) {
				if(StatusAccessor.Status.Master.GetItem<ItemNoodle>(ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.NOODLE), DeliveryManager.Instance.SelectedDeliveryItem.Items[i].ItemId) != null){
					returnValue = true;
				}
			} 
			break;
		}


		Debug.Log("hasItemInDemaeitem:" + returnValue.ToString());

		return returnValue;
	}

	/// <summary>
	/// True if itemID appears among the selected delivery's items.
	/// </summary>
	public bool isDemaeItem(string itemID)
	{
		for( int i = 0 ; i < DeliveryManager.Instance.SelectedDeliveryItem.Items.Length ; i++)
		{
			APIDeliveryDeliveryList.DeliveryItem deliveryItem = DeliveryManager.Instance.SelectedDeliveryItem;
			if( deliveryItem.Items[i].ItemId == itemID )
				return true;
		}

		return false;
	}

	/// <summary>
	/// Returns 0 outside MOTENASHI or for an unlisted item, and MUI/10000 otherwise; MUI 15000
	/// gives 1.5. The 0 lets calcparam add contributions and treat a total of 0 as "no effect".
	/// </summary>
	public float getEffectiveItemMultiplyer(string itemID)
	{

		if (RamenEditorParam.usage != RamenEditorParam.USAGE.MOTENASHI) {
			return 0;
		}
		float retval = 1.0f;

		for (int i = 0; i < effectiveItemsForBoss.Length; i++) {
			APIBossBossList.EffectItem effectItem = effectiveItemsForBoss[i];

			if (effectItem.ItemId == itemID) {
				retval = (float)effectItem.MUI / 10000.0f;
				return retval;
			}
		}

		return 0;
	}


	//tower
	public float getEffectiveItemMultiplyerTower(string itemID)
	{
		if( RamenEditorParam.usage != RamenEditorParam.USAGE.TOWERBOSS ) return 0.0f;
		
		float retval = 1.0f;
		
		for(int i=0 ; i<effectiveItemsForTowerBoss.Length ; i++)
		{
			APITowerGetStatus.EffectItem effectItem = effectiveItemsForTowerBoss[i];
			
			if( effectItem.ItemId == itemID ) 
			{
				retval = (float)effectItem.Mul / 10000.0f;
				return retval;
			}
		}

		return 0.0f;
	}



	/// <summary>
	/// Only in TOWERNORMAL usage. Returns MUL/10000 for a listed build item, else 0.
	/// </summary>
	public float getBuildItemMultiplyerTower(string itemID)
	{
		if( RamenEditorParam.usage != RamenEditorParam.USAGE.TOWERNORMAL ) return 0.0f;
	

		float retval = 1.0f;
		
		
		for(int i=0 ; i<APITowerGetStatus.BuildItemNum ; i++)
		{
			APITowerGetStatus.BuildItem buildItem = APITowerGetStatus.BuildItems[i];
		
			if( buildItem.ItemID == itemID ) 
			{
				retval = (float)buildItem.MUL / 10000.0f;
				return retval;
			}
		}

		return 0.0f;
	}

	/// <summary>
	/// Returns baseumasa unchanged; itemID does not affect the result.
	/// </summary>
	public int getUmasaPointWithEffective(int baseumasa,string itemID )
	{
		return baseumasa;
	}

	/// <summary>
	/// Only flips FILLED spots to AVAILABE. Place number, item reference, rotation and ZIndex are
	/// left as they were.
	/// </summary>
	public void clearToppingUsage()
	{
		for( int i = 0 ; i < _toppingSozaiPlaceDataList.Count ; i++)
		{
			if( (int)_toppingSozaiPlaceDataList[i].Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			_toppingSozaiPlaceDataList[i].Status = RamenEditorSozaiPlaceData.STATUS.AVAILABE;
		}
	}

	/// <summary>
	/// Auto-builds a bowl. The soup and the noodle are each chosen as the in-stock shop item not
	/// priced in BP points with the highest HasCount; on a tie, the earlier entry wins because the
	/// comparison is strict. If none qualifies, the in-stock non-shop item with the highest
	/// HasCount is used, and if that also fails, the current part is kept. Toppings are then laid
	/// out in sorted order on random stars.
	/// </summary>
	public void makeOmakase( RamenEditorItemDataHolder itemDataHolder )
	{
		clearToppingUsage();



		//make soup
		int i = 0;
		UserItemSoup soupItemData = null;
		for(i=0; i<itemDataHolder.array3.Count; i++)
		{
			UserItemSoup _soupItemData = itemDataHolder.array3[i].itemSoupDataRef;

			if( _soupItemData.Soup.ShopFlag == false ) continue;
			if( _soupItemData.Soup.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT ) continue;
			if( _soupItemData.HasCount <= 0 ) continue;
			
			if( soupItemData == null )
			{
				soupItemData = _soupItemData;
			}
			else 
			{
				if( soupItemData.HasCount < _soupItemData.HasCount )
				{
					soupItemData = _soupItemData;
				}
			}
		}
		
		// Fallback pass over non-shop soups, used only when no shop soup qualified.
		if( soupItemData == null )
		{
			for(i=0; i<itemDataHolder.array3.Count; i++)
			{
				UserItemSoup _soupItemData = itemDataHolder.array3[i].itemSoupDataRef;
				
				if( _soupItemData.Soup.ShopFlag == true ) continue;
				if( _soupItemData.HasCount <= 0 ) continue;
				
				if( soupItemData == null )
				{
					soupItemData = _soupItemData;
				}
				else 
				{
					if( soupItemData.HasCount < _soupItemData.HasCount )
					{
						soupItemData = _soupItemData;
					}
				}
			}
		}

		if( soupItemData != null )
			_soupSozaiData = soupItemData;



		UserItemNoodle noodleItemData = null;
		for(i=0; i<itemDataHolder.array2.Count; i++)
		{
			UserItemNoodle _noodleItemData = itemDataHolder.array2[i].itemNoodleDataRef;
			
			if( _noodleItemData.Noodle.ShopFlag == false ) continue;
			if( _noodleItemData.Noodle.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT ) continue;
			if( _noodleItemData.HasCount <= 0 ) continue;
			
			if( noodleItemData == null )
			{
				noodleItemData = _noodleItemData;
			}
			else 
			{
				if( noodleItemData.HasCount < _noodleItemData.HasCount )
				{
					noodleItemData = _noodleItemData;
				}
			}
		}
		
		if( noodleItemData == null )
		{
			for(i=0; i<itemDataHolder.array2.Count; i++)
			{
				UserItemNoodle _noodleItemData = itemDataHolder.array2[i].itemNoodleDataRef;
				
				if( _noodleItemData.Noodle.ShopFlag == true ) continue;
				if( _noodleItemData.HasCount <= 0 ) continue;
				
				if( noodleItemData == null )
				{
					noodleItemData = _noodleItemData;
				}
				else 
				{
					if( noodleItemData.HasCount < _noodleItemData.HasCount )
					{
						noodleItemData = _noodleItemData;
					}
				}
			}
		}

		if( noodleItemData != null )
			_noodleSozaiData = noodleItemData;


		// After clearToppingUsage every spot is AVAILABE or in another state; removePlacementData
		// empties the AVAILABE ones before refilling.
		for(i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData wpdata = _toppingSozaiPlaceDataList[i];

			if( (int)wpdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.AVAILABE ) continue;

			wpdata.removePlacementData();
		}

		// ソートする
		List<RamenEditorSozaiCardSkelton> array4copy = new List<RamenEditorSozaiCardSkelton>( itemDataHolder.array4 );
		// After sorting, in-stock cards come first among non-BP cards, so the break on
		// itemHaveCount 0 ends the run of usable cards.
		array4copy.Sort(omakaseToppingSortRule);

		int attachposcount = 0;

		for(i=0; i<array4copy.Count; i++)
		{
			RamenEditorSozaiCardSkelton sozaiCardSkelton = array4copy[i];

			if( sozaiCardSkelton.itemHaveCount == 0 )
				break;


			// 「BPポイント」で購入するトッピング「カンタン☆レシピのラベル単品」「シンプルレシピのラベル単品」を除外する
			if( sozaiCardSkelton.itemToppingDataRef.Topping.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT )
				continue;

			// Stops one short of the list length; with four spots, at most three toppings are
			// placed.
			if( attachposcount >= _toppingSozaiPlaceDataList.Count-1 )
				break;


			RamenEditorSozaiPlaceData wpdata = _toppingSozaiPlaceDataList[attachposcount];

			// Stops at the first spot that is not free, such as one that must be bought or
			// unlocked.
			if( wpdata.Status != RamenEditorSozaiPlaceData.STATUS.AVAILABE )
				break;



			bool relookingForRandom = true;
			int lookingcount = 100; // 安全策 

			int selectedPos = 0;
            // Draws random stars until one has a place number that no filled spot uses.
            // lookingcount caps the draws at 100.
            while ( relookingForRandom && lookingcount > 0)
			{
				relookingForRandom = false;

				RamenEditorDragTargetStar starcontainer;
				switch (RamenEditorParam.usage) 
				{
				case RamenEditorParam.USAGE.SAKUSEI:
					starcontainer = RamenEditorRoot.instance.dragTargetGroup.getRandomStar();
					break;
					
				case RamenEditorParam.USAGE.TOWERNORMAL:
					starcontainer = RamenEditorTowerNormalRoot.instance.dragTargetGroup.getRandomStar();
					break;
					
				case RamenEditorParam.USAGE.MOTENASHI:
				case RamenEditorParam.USAGE.DEMAE:
				default:
					starcontainer = RamenEditorRoot.instance.dragTargetGroup.getRandomStar();
					break;
				}
				

				if( isPlaceNumberUsed(starcontainer.placeNumber) == true )
				{ 
					relookingForRandom = true;
				}
				else
				{
					selectedPos = starcontainer.placeNumber;	
                }

				lookingcount--;
			}

			// Tags the first free spot with the chosen number, so addToppingSozai can find it by
			// that number.
			preparePlaceNumber( selectedPos );


			if( sozaiCardSkelton.itemHaveCount <= 0 ) continue;

			
			addToppingSozai( selectedPos, sozaiCardSkelton.itemToppingDataRef, getFrontZIndex(), 0 );
			
			attachposcount++;
		}

		isMadeWithOmakase = true;
	}



	/// <summary>
	/// Comparator for List.Sort: a negative result puts skel_a first. Keys in order: non-BP-point
	/// cards first, then cards with stock, then shop items, then higher HasCount. Two non-BP
	/// in-stock shop cards with HasCount 5 and 9 order as 9, then 5.
	/// </summary>
	public int omakaseToppingSortRule(RamenEditorSozaiCardSkelton skel_a, RamenEditorSozaiCardSkelton skel_b)
	{
		if ((skel_a.itemToppingDataRef.Topping.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT) && (skel_b.itemToppingDataRef.Topping.Currency != (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT)) return 1;
		if ((skel_a.itemToppingDataRef.Topping.Currency != (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT) && (skel_b.itemToppingDataRef.Topping.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT)) return -1;

		if( skel_a.itemHaveCount <= 0 && skel_b.itemHaveCount > 0 ) return 1;
		if( skel_a.itemHaveCount > 0 && skel_b.itemHaveCount <= 0) return -1;
		
		if( skel_a.itemToppingDataRef.Topping.ShopFlag == false && skel_b.itemToppingDataRef.Topping.ShopFlag == true ) return 1;
		if( skel_a.itemToppingDataRef.Topping.ShopFlag == true && skel_b.itemToppingDataRef.Topping.ShopFlag == false ) return -1;

		if( skel_a.itemToppingDataRef.HasCount < skel_b.itemToppingDataRef.HasCount ) return 1;
		if( skel_a.itemToppingDataRef.HasCount > skel_b.itemToppingDataRef.HasCount ) return -1;
		
		return 0;
	}

	/// <summary>
	/// Recomputes everything derived from the current parts. For soup, noodle and each filled
	/// topping, it adds flavour and preference points and the sell price. It adds effect
	/// multipliers into one sum and build multipliers into another. It tracks the part that allows
	/// the fewest bowls. Multipliers are added, not multiplied: items at 1.5 and 1.2 give 2.7.
	/// </summary>
	public void calcparam()
	{
		if (forceHyouka) {
			return;
		}

		bool townerTopCheckCntpleted = false;
		float totalTowerMultiplyer = 0.0f;
		totalTowerNormalMiltiplier = 0.0f;

		// Starts at the ceiling, and each part can only lower it.
		_smallestPartsCount = maximumRamenHaisuuAmount;
		_smallestPartsName  = string.Empty;
		
		totalAjiNiku = 0;
		totalAjiGyokai = 0;
		totalAjiYasai = 0;
		totalKonomiAbura = 0;
		totalKonomiKoku = 0;
		totalKonomiShigeki = 0;

		totalPrice = 0;

		// Reset so the topping loop can rebuild it as the highest ZIndex among filled spots.
		_zindexcount = 0;

		if( _soupSozaiData != null )
		{
			// Only one of these two calls can be non-zero, because each returns 0 outside its own
			// usage mode.
			totalTowerMultiplyer += getEffectiveItemMultiplyer( _soupSozaiData.ItemId );

			totalTowerMultiplyer += getEffectiveItemMultiplyerTower(_soupSozaiData.ItemId);
			
			if( isBuildItemTower( _soupSozaiData.ItemId ) == true  )
			{
				totalTowerNormalMiltiplier += getBuildItemMultiplyerTower(_soupSozaiData.ItemId);
				townerTopCheckCntpleted = true;
			}
			
			totalAjiNiku += getUmasaPointWithEffective( _soupSozaiData.Soup.Meat , _soupSozaiData.ItemId );
			totalAjiGyokai += getUmasaPointWithEffective( _soupSozaiData.Soup.Seafood , _soupSozaiData.ItemId );
			totalAjiYasai += getUmasaPointWithEffective( _soupSozaiData.Soup.Vegetable , _soupSozaiData.ItemId );
			totalKonomiAbura += _soupSozaiData.Soup.Fat;
			totalKonomiKoku += _soupSozaiData.Soup.Rich;
			totalKonomiShigeki += _soupSozaiData.Soup.Punchi;
			totalPrice += (int)_soupSozaiData.Soup.SellPrice;
			
			if( SmallestPartsCount > _soupSozaiData.HasCount )
			{
				_smallestPartsCount = _soupSozaiData.HasCount;
				_smallestPartsHaveCount = _soupSozaiData.HasCount;
				_smallestPartsName = _soupSozaiData.Soup.ItemName;
				_smallestPartsType = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.SOUP);
			}
		}
		else
		{
			// A missing soup allows no bowls. Later parts only lower the value, so it stays 0.
			_smallestPartsCount = 0;
		}

		if( _noodleSozaiData != null )
		{
			totalTowerMultiplyer += getEffectiveItemMultiplyer( _noodleSozaiData.ItemId );
			
			totalTowerMultiplyer += getEffectiveItemMultiplyerTower(_noodleSozaiData.ItemId);
			
			if( isBuildItemTower( _noodleSozaiData.ItemId ) == true  )
			{
				totalTowerNormalMiltiplier += getBuildItemMultiplyerTower(_noodleSozaiData.ItemId);
				townerTopCheckCntpleted = true;
			}
			
			
			totalAjiNiku += getUmasaPointWithEffective( _noodleSozaiData.Noodle.Meat , _noodleSozaiData.ItemId );
			totalAjiGyokai += getUmasaPointWithEffective( _noodleSozaiData.Noodle.Seafood , _noodleSozaiData.ItemId );
			totalAjiYasai += getUmasaPointWithEffective( _noodleSozaiData.Noodle.Vegetable , _noodleSozaiData.ItemId );
			totalKonomiAbura += _noodleSozaiData.Noodle.Fat;
			totalKonomiKoku += _noodleSozaiData.Noodle.Rich;
			totalKonomiShigeki += _noodleSozaiData.Noodle.Punchi;
			totalPrice += (int)_noodleSozaiData.Noodle.SellPrice;
				
			if( SmallestPartsCount > _noodleSozaiData.HasCount )
			{
				_smallestPartsCount = _noodleSozaiData.HasCount;
				_smallestPartsHaveCount = _noodleSozaiData.HasCount;
				_smallestPartsName = _noodleSozaiData.Noodle.ItemName;
				_smallestPartsType = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.NOODLE);
			}
		}
		else
		{
			_smallestPartsCount = 0;
		}

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];

			// Number of filled spots sharing this spot's Id, counting the spot itself, so every
			// placement of the same topping divides its stock.
			int myCount = 0;

			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED ) continue;

			for(int j=0; j<_toppingSozaiPlaceDataList.Count; j++)
			{
				RamenEditorSozaiPlaceData spdata_O = _toppingSozaiPlaceDataList[j];

				if( (int)spdata_O.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED ) continue;

				if( spdata.Sozaidataref.Id == spdata_O.Sozaidataref.Id ) myCount++;

				// This reads spdata (the outer spot), not spdata_O, so every inner pass tests the
				// same ZIndex; the result is still the highest ZIndex among filled spots, and
				// moveFront continues from it.
				if( spdata.ZIndex > _zindexcount ) { _zindexcount = spdata.ZIndex; }
			}

			totalTowerMultiplyer += getEffectiveItemMultiplyer( spdata.Sozaidataref.ItemId );

			totalTowerMultiplyer += getEffectiveItemMultiplyerTower(spdata.Sozaidataref.ItemId);
			
			if( isBuildItemTower( spdata.Sozaidataref.ItemId ) == true  )
			{
				totalTowerNormalMiltiplier += getBuildItemMultiplyerTower(spdata.Sozaidataref.ItemId);
				townerTopCheckCntpleted = true;
			}


			UserItemTopping utdata = spdata.Sozaidataref;
			
			totalAjiNiku +=       getUmasaPointWithEffective( utdata.Topping.Meat , spdata.Sozaidataref.ItemId );
			totalAjiGyokai +=     getUmasaPointWithEffective( utdata.Topping.Seafood , spdata.Sozaidataref.ItemId );
			totalAjiYasai +=      getUmasaPointWithEffective( utdata.Topping.Vegetable , spdata.Sozaidataref.ItemId );
			totalKonomiAbura +=   utdata.Topping.Fat;
			totalKonomiKoku +=    utdata.Topping.Rich;
			totalKonomiShigeki += utdata.Topping.Punchi;
			totalPrice += (int)utdata.Topping.SellPrice;

			// myCount is at least 1 here because the spot matches itself; the floor gives whole
			// bowls. HasCount 5 over two spots gives 2.
			if( myCount > 0 )
			if( _smallestPartsCount > ( Mathf.Floor( ((float)utdata.HasCount) / ((float)myCount) ) ) )
			{
				_smallestPartsCount = (int)( Mathf.Floor( ((float)utdata.HasCount) / ((float)myCount) ) );
				_smallestPartsHaveCount = utdata.HasCount;
				_smallestPartsName =  spdata.Sozaidataref.Topping.ItemName;
				_smallestPartsType = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.TOPPING);
			}

		}
	
		// Keeps the planned bowl count within what the stock allows.
		if( ZaikoCount > SmallestPartsCount ) { ZaikoCount = SmallestPartsCount; }
		// No contributing item leaves the sum at 0, so it falls back to the neutral 1.0.
		if( totalTowerMultiplyer == 0.0f ) totalTowerMultiplyer = 1.0f;

		totalMotenashiMiltiplier = totalTowerMultiplyer;
		totalTowerBossMiltiplier = totalTowerMultiplyer;

		if ( totalTowerNormalMiltiplier == 0.0f ) totalTowerNormalMiltiplier = 1.0f;
	}

	/// <summary>
	/// True when filled spots reach _maxSlot, even if more spots exist in the list.
	/// </summary>
	public bool isUsedFull()
	{
		if( getUsedCount() >= _maxSlot ) return true;
		return false;
	}

	public void dumpRotation()
	{
	}

	public int getUsedCount()
	{
		_usedcount = 0;
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue; 

			_usedcount++;
		}
		
		return _usedcount;
	}

	/// <summary>
	/// Appends the Id (not ItemId) of soup, noodle and each filled topping, keeping duplicates.
	/// Soup and noodle must be set.
	/// </summary>
	public void makeUsingIDList(List<string> ary)
	{
		ary.Add( _soupSozaiData.Id );
		ary.Add( _noodleSozaiData.Id );
		
		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];

			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			ary.Add( spdata.Sozaidataref.Id );
		}
	}

	/// <summary>
	/// Produces "soupItemId,noodleItemId" followed by ",t1#t2..." when toppings are present, for
	/// example "S,N,A#B". initWithClientDataString reads this form.
	/// </summary>
	public string makeClientDataStringForBossRamen()
	{
		string retstr = string.Empty;

		retstr += SoupSozaiData.ItemId + ",";
		retstr += NoodleSozaiData.ItemId;
		retstr += makeToppingStringForClientData();
		return retstr;
	}

	/// <summary>
	/// One "Id,placeNumber,rotation,zIndex" entry per filled spot, joined by '#', for example
	/// "a,3,0,5#b,1,2,6".
	/// </summary>
	public string makeToppingString()
	{
		List<string> topparray = new List<string>();
		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			UserItemTopping uittdata = spdata.Sozaidataref;
			
			string dispstring = uittdata.Id
				+ "," + spdata.PlaceNumber.ToString() 
					+ "," + spdata.Rotation.ToString() 
					+ "," + spdata.ZIndex.ToString();
			
			topparray.Add( dispstring );
		}
		
		string retstring = string.Empty;
		for(int i=0 ; i<topparray.Count ; i++)
		{
			if( i>0 ) 
				retstring += "#";
			retstring += topparray[i];
		}
		
		return retstring;
	}

	//for v2 tutorial
	public string makeV2TutorialToppingString()
	{
		List<string> topparray = new List<string>();
		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			UserItemTopping uittdata = spdata.Sozaidataref;
			
			string dispstring = spdata.PlaceNumber.ToString();
				
			topparray.Add( dispstring );
		}
		
		string retstring = string.Empty;
		for(int i=0 ; i<topparray.Count ; i++)
		{
			if( i>0 ) 
				retstring += ",";
			retstring += topparray[i];
		}
		
		return retstring;
	}

	/// <summary>
	/// Builds an array of length filled count + 2: soup ItemId, noodle ItemId, then topping ItemIds
	/// in list order. It is passed to the mission tracker with the planned bowl count.
	/// </summary>
	public void sendIDSToMission()
	{
		int usices = 0;

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			usices++;
		}

		string[] ary = new string[usices+2];

		int pos = 0;

		ary[pos] = SoupSozaiData.ItemId; pos++;
		ary[pos] = NoodleSozaiData.ItemId; pos++;

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			ary[pos] = spdata.Sozaidataref.ItemId; pos++;
		}
		
		NetLog.Log.d("Mission.Instance.CookedRamen:" + string.Join(",", ary));

		Mission.Instance.CookedRamen(ary, ZaikoCount);
	}

	/// <summary>
	/// Counts filled spots first to size the array, then fills it with their ItemIds in list order;
	/// returns an empty array when no topping is placed.
	/// </summary>
	public string[] makeToppingStringForAttack()
	{
		int usings = 0;
		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			usings++;
		}

		string[] array = new string[ usings ];

		int p = 0;

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			array[p] = spdata.Sozaidataref.ItemId;

			p++;
		}
		
		return array;
	}


	/// <summary>
	/// Returns "" with no toppings, otherwise a leading comma plus '#'-joined ItemIds, so it can be
	/// appended straight after the noodle id.
	/// </summary>
	public string makeToppingStringForClientData()
	{
		int usings = 0;
		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			usings++;
		}
		
		string[] array = new string[ usings ];
		
		int p = 0;
	
		string retstr = string.Empty;

		if( usings == 0 ) return retstr; 
		
		retstr += ",";

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			array[p] = spdata.Sozaidataref.ItemId;
			
			p++;
		}
		
		retstr += string.Join("#", array);
		
		return retstr;
	}


	/// <summary>
	/// Like makeToppingStringForClientData, but joined by commas and without the leading comma.
	/// </summary>
	public string makeToppingStringForDemae()
	{
		int usings = 0;
		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			usings++;
		}
		
		string[] array = new string[ usings ];
		
		int p = 0;
		
		string retstr = string.Empty;

		if( usings == 0 ) return retstr; 

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;
			
			array[p] = spdata.Sozaidataref.ItemId;
			
			p++;
		}
		
		retstr += string.Join(",", array);
		
		return retstr;
	}



	/// <summary>
	/// Parses the form built by makeClientDataStringForBossRamen. Field 0 is the soup, field 1 the
	/// noodle, and field 2 the '#'-joined topping ids. An empty string leaves the set untouched. A
	/// string with fewer than two comma fields, or more toppings than spots, throws on indexing.
	/// </summary>
	public void initWithClientDataString(string clientDataString)
	{
		if( clientDataString == string.Empty )
		{
			return;
		}

		string[] sozaiidarray = clientDataString.Split(',');

		UserItemSoup _sozaiSoup = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoup>( sozaiidarray[0] );
		SoupSozaiData = _sozaiSoup;
		UserItemNoodle _sozaiNoodle = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemNoodle>( sozaiidarray[1] );
		NoodleSozaiData = _sozaiNoodle;

		if( sozaiidarray.Length == 2 )
		{
			return;
		}

		string zc = sozaiidarray[2];

		if( zc == string.Empty )
		{
			return;
		}

		string[] toppingitems = zc.Split('#');

		// Topping i claims spot i with place number i+1: "S,N,A#B" puts A in spot 0 as place 1 and
		// B in spot 1 as place 2.
		for (int i = 0; i < toppingitems.Length; i++) {
			preparePlaceNumber( i + 1, i );

			UserItemTopping _sozaiTopping = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemTopping>(toppingitems[i]);
			
			_toppingSozaiPlaceDataList[i].attachPlacementData(i + 1, _sozaiTopping);
		}
	}

	/// <summary>
	/// Debug text with one line per spot, whatever its status, because it reads the item reference
	/// directly.
	/// </summary>
	public string toString()
	{
		string retstring = string.Empty;
		if( _soupSozaiData != null )
		{
			retstring += "Soup:" + _soupSozaiData.ToString() + "\n";
		}
		else
		{
			retstring += "Soup:undefined" + "\n";
		}
		if( _noodleSozaiData != null )
		{
			retstring += "Noodle:" + _noodleSozaiData.ToString() + "\n";
		}
		else
		{
			retstring += "Noodle:undefined" + "\n";
		}

		for(int i=0; i<_toppingSozaiPlaceDataList.Count; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			UserItemTopping utdata = spdata.Sozaidataref;
			if( utdata != null )
			{
				retstring += "Tpooing["+i+"]:" + utdata.Topping.ItemName + "\n";
			}
			else
			{
				retstring += "Tpooing["+i+"]:" + "undefined" + "\n";
			}
		}

		return retstring;
	}

	/// <summary>
	/// Appended after the existing spots. _maxSlot is not changed, so the cap on filled spots stays
	/// the same.
	/// </summary>
	public void addBuySlotWithCoinSlot(int priceCoin)
	{
		RamenEditorSozaiPlaceData wpdata = new RamenEditorSozaiPlaceData();
		wpdata.setNeedToBuyWithCoin(priceCoin);
		_toppingSozaiPlaceDataList.Add(wpdata);
	}

	public void addLevelRequireSlot(int needLevel)
	{
		RamenEditorSozaiPlaceData wpdata = new RamenEditorSozaiPlaceData();
		wpdata.setLevelUpRequired( needLevel );
		_toppingSozaiPlaceDataList.Add(wpdata);
	}


	public void addComingSoonSlot()
	{
		RamenEditorSozaiPlaceData wpdata = new RamenEditorSozaiPlaceData();
		wpdata.setComingSoon();
		_toppingSozaiPlaceDataList.Add(wpdata);
	}

	/// <summary>
	/// Matches spots of any status and keeps the last match. getSozaiPlaceDataByPlaceNumber returns
	/// the first match instead.
	/// </summary>
	public UserItemTopping getToppingDataByPlaceNumber(int n)
	{
		int i;
		UserItemTopping iufind = null;
		for(i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			if( spdata.PlaceNumber == n ) { iufind = spdata.Sozaidataref; }
		}
		return iufind;
	}

	public UserItemTopping getToppingDataByPlaceID(int n)
	{
		int i;
		UserItemTopping iufind = null;
		for(i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			if( spdata.Id == n ) { iufind = spdata.Sozaidataref; }
		}
		return iufind;
	}
	

	/// <summary>
	/// Only filled spots are searched; the last spot with the Id wins.
	/// </summary>
	public RamenEditorSozaiPlaceData getSozaiPlaceDataByID(string id)
	{
		int i;
		RamenEditorSozaiPlaceData iufind = null;
		for(i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			if( (int)spdata.Status != (int)RamenEditorSozaiPlaceData.STATUS.FILLED ) continue;

			if( spdata.Sozaidataref.Id == id ) { iufind = spdata; }
		}
		return iufind;
	}

	public RamenEditorSozaiPlaceData getSozaiPlaceDataByPlaceID(int n)
	{
		int i;
		RamenEditorSozaiPlaceData iufind = null;
		for(i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			if( spdata.Id == n ) { iufind = spdata; }
		}
		return iufind;
	}

	/// <summary>
	/// Returns the first spot with number n, whatever its status, or null.
	/// </summary>
	public RamenEditorSozaiPlaceData getSozaiPlaceDataByPlaceNumber(int n)
	{
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			if( spdata.PlaceNumber == n ) { return spdata; }
		}

		return null;
	}

	/// <summary>
	/// Rotates every spot carrying number n, not just the first.
	/// </summary>
	public void rotateItem(int n)
	{
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			if( spdata.PlaceNumber == n ) { spdata.addRotate(); }
		}
	}


	//10.7
	public void setSoupData(UserItemSoup soupdata)
	{
		SoupSozaiData = soupdata;
	}

	//10.7
	public void setNoodleData(UserItemNoodle noodledata)
	{
		NoodleSozaiData = noodledata;
	}

	public void setMenData(UserItemNoodle mendata)
	{
		setNoodleData(mendata);
	}

	/// <summary>
	/// Fails when no spot holds nfrom, or when any spot already holds nto, including a free spot
	/// tagged by preparePlaceNumber. On success, only the number changes.
	/// </summary>
	public bool moveToppingSozai(int nfrom,int nto)
	{
		RamenEditorSozaiPlaceData fromdata = getSozaiPlaceDataByPlaceNumber(nfrom);
		if( fromdata == null )
		{
			return false;
		}
		else
		{
			RamenEditorSozaiPlaceData todata = getSozaiPlaceDataByPlaceNumber(nto);
			
			if( todata != null )
				return false;
		}
		
		fromdata.PlaceNumber = nto;
		return true;
	}

	//9.29add
	public bool addToppingSozai(int placenum,UserItemTopping sozaidata,int zidx = -1, int rot = 0)
	{
		int i;
		bool isSameNumberExist = false;
		for( i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
		{
			//有効なのに占有されていない場合（最初に確保した直後かうまく行かなかった場合）で同じ数字
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( (int)spdata.Status == (int)RamenEditorSozaiPlaceData.STATUS.AVAILABE	&&
			    spdata.PlaceNumber == placenum  )
			{
				isSameNumberExist = true;
			}
		}

		if( isSameNumberExist == false )
		{
			if( getUsedCount() == _maxSlot ) //番号が違うのに使ってるのがスロット数
			{ 
				_errorMessage = ERR.SLOT_IS_FULL; return false;
			}
		}


		bool bFindAttached = false;

		//メニューから持ってきたとき
		if( isSameNumberExist == false )
		{
			for( i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
			{
				RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
				
				if( spdata.Status == RamenEditorSozaiPlaceData.STATUS.AVAILABE && spdata.PlaceNumber == placenum && bFindAttached == false )
				{
					spdata.attachPlacementData( placenum , sozaidata );
					spdata.Status = RamenEditorSozaiPlaceData.STATUS.FILLED;
					spdata.Rotation = rot;
					spdata.ZIndex = zidx;
					
					if( spdata.ZIndex == -1 )
					{
						moveFront(spdata);
					}
					
					bFindAttached = true;
				}
			}
		}
		else	//ずれた場所がかわったとき（つかんで入魔位置を決定させると占有していないので効かない
		{
			// Attaches to the first spot numbered placenum and moves it to the front. This path
			// ignores zidx and rot.
			for( i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++ )
			{
				RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
				if( spdata.PlaceNumber == placenum && bFindAttached == false )
				{
					spdata.attachPlacementData( placenum , sozaidata );
					moveFront(spdata);
					
					bFindAttached = true;
				}
			}
		}

		return true;
	}

	/// <summary>
	/// Brings every spot carrying this number to the top of the draw order.
	/// </summary>
	public void reorderTopping( int placenum )
	{
		for(int i=0 ; i<_toppingSozaiPlaceDataList.Count ; i++)
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];

			if( spdata.PlaceNumber == placenum )
			{
				moveFront(spdata);
			}
		}
	}


	/// <summary>
	/// With the counter at 5, the spot gets ZIndex 6, above every number issued so far.
	/// </summary>
	public void moveFront(RamenEditorSozaiPlaceData npdata)
	{
		_zindexcount++;
		npdata.ZIndex = _zindexcount;
	}

	/// <summary>
	/// Empties the spot, then makes one forward pass that moves a filled spot into a free one just
	/// before it. Later toppings are pulled forward one step at a time: [A, B, C, D] with B removed
	/// ends as [A, C, D, empty].
	/// </summary>
	public void removePlaceData(RamenEditorSozaiPlaceData npdata)
	{
		npdata.removePlacementData();
		for(int i=0 ; i < _toppingSozaiPlaceDataList.Count - 1 ; i++)
		{
			RamenEditorSozaiPlaceData npdataOne = _toppingSozaiPlaceDataList[i];
			RamenEditorSozaiPlaceData npdataNext = _toppingSozaiPlaceDataList[ i + 1 ];
			
			if( npdataOne == npdata )
			{
				npdataOne.removePlacementData();
			}
			
			if( npdataOne.Status == RamenEditorSozaiPlaceData.STATUS.AVAILABE &&
			   (int)npdataNext.Status == (int)RamenEditorSozaiPlaceData.STATUS.FILLED )
			{
				npdataOne.copyValue( npdataNext );
				npdataNext.removePlacementData();
			}
		}
	}

	/// <summary>
	/// Collects soup, noodle and filled toppings that are shop items priced in BP points, or
	/// non-shop items. The soup's non-shop case also requires that the user holds no soup recipe
	/// item with that ItemId. Entries are unique per category and item.
	/// </summary>
	public List<HibaihinItem> getHibaihinSozaiList()
	{
		List<HibaihinItem> ret = new List<HibaihinItem>();

		HibaihinItem hitm;

		UserItemSoupRecipe usritem = StatusAccessor.Status.MyStatus.ItemList.GetItem<UserItemSoupRecipe>( _soupSozaiData.Soup.ItemId );
		if ( _soupSozaiData.Soup.ShopFlag == true && _soupSozaiData.Soup.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT )
		{
			hitm = new HibaihinItem();
			hitm.CategoryID = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.SOUP);
			hitm.ItemID = _soupSozaiData.Soup.Id;

			tryToAddUniqueHibaihinItem( ret , hitm ); 
		}
		else if( _soupSozaiData.Soup.ShopFlag == false && usritem == null )
		{
			hitm = new HibaihinItem();
			hitm.CategoryID = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.SOUP);
			hitm.ItemID = _soupSozaiData.Soup.Id;

			tryToAddUniqueHibaihinItem( ret , hitm ); 
		}

		if( _noodleSozaiData.Noodle.ShopFlag == true && _noodleSozaiData.Noodle.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT ) 
		{
			hitm = new HibaihinItem();
			hitm.CategoryID = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.NOODLE);
			hitm.ItemID = _noodleSozaiData.Noodle.Id;

			tryToAddUniqueHibaihinItem( ret , hitm ); 
		}
		else if ( _noodleSozaiData.Noodle.ShopFlag == false )
		{
			hitm = new HibaihinItem();
			hitm.CategoryID = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.NOODLE);
			hitm.ItemID = _noodleSozaiData.Noodle.Id;

			tryToAddUniqueHibaihinItem( ret , hitm ); 
		}

		for( int i = 0 ; i < _toppingSozaiPlaceDataList.Count ; i++ )
		{
			RamenEditorSozaiPlaceData spdata = _toppingSozaiPlaceDataList[i];
			
			if( spdata.Status != RamenEditorSozaiPlaceData.STATUS.FILLED )
				continue;

			if( spdata.Sozaidataref.Topping.ShopFlag == true && spdata.Sozaidataref.Topping.Currency == (int)ITEM_CURRENCY_MID.ITEM_CURRENCY_MID_BPPOINT )
			{ 
				hitm = new HibaihinItem();
				hitm.CategoryID = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.TOPPING);
				hitm.ItemID = spdata.Sozaidataref.Topping.Id;
				
				tryToAddUniqueHibaihinItem( ret , hitm ); 
			}
			else if ( spdata.Sozaidataref.Topping.ShopFlag == false )
			{ 
				hitm = new HibaihinItem();
				hitm.CategoryID = ItemStatus.GetItemTypeStr(ItemStatus.ITEMTYPE.TOPPING);
				hitm.ItemID = spdata.Sozaidataref.Topping.Id;
				
				tryToAddUniqueHibaihinItem( ret , hitm ); 
			}
		}

		return ret;
	}

	public struct HibaihinItem
	{
		public string CategoryID;
		public string ItemID;
	}

	/// <summary>
	/// Linear duplicate check. The same ItemID under a different category is still added.
	/// </summary>
	void tryToAddUniqueHibaihinItem(List<HibaihinItem> list , HibaihinItem item)
	{
		for( int i = 0 ; i < list.Count ; i++ )
		{
			HibaihinItem itm = list[i];

			if( itm.CategoryID != item.CategoryID )
				continue;

			if( list[i].ItemID == item.ItemID ) return; 
		}

		list.Add( item );
	}

	/// <summary>
	/// Joins with a comma unless the first part is empty: ("a","b") gives "a,b" and ("","b") gives
	/// "b".
	/// </summary>
	private string addStrngWithComma(string motostring, string instring)
	{
		if( motostring != string.Empty ) return	motostring + "," + instring;
		return instring;
	}


	/// <summary>
	/// Reserves the next draw-order number, so a caller can pass it as the zidx of a new placement.
	/// </summary>
	public int getFrontZIndex()
	{
		_zindexcount++;
		return _zindexcount;
	}

	public string RamenName
	{
		get { return _ramenName; }
		set { _ramenName = value; }
	}

	public ERR ErrorMessage
	{
		get { return _errorMessage; }
		set { _errorMessage = value; }
	}

	public int SmallestPartsCount
	{
		get { return _smallestPartsCount; }
		set { _smallestPartsCount = value; }
	}

	public int SmallestPartsHaveCount
	{
		get { return _smallestPartsHaveCount; }
		set { _smallestPartsHaveCount = value; }
	}

	public string SmallestPartsName
	{
		get { return _smallestPartsName; }
		set { _smallestPartsName = value; }
	}

	public string SmallestPartsType
	{
		get { return _smallestPartsType; }
		set { _smallestPartsType = value; }
	}

	public int Zindexcount
	{
		get {return _zindexcount;}
		set {_zindexcount = value;}
	}

	/// <summary>
	/// calcparam overwrites this with SmallestPartsCount when the value set here is larger.
	/// </summary>
	public int ZaikoCount
	{
		get {return _zaikoCount;}
		set {_zaikoCount = value;}
	}

	/// <summary>
	/// Changes the cap without adding or removing spots.
	/// </summary>
	public int MaxSlot
	{
		get {return _maxSlot;}
		set {_maxSlot = value;}
	}
	
	public UserItemSoup SoupSozaiData
	{
		get { return _soupSozaiData; }
		set { _soupSozaiData = value; }
	}

	//10.7add
	public UserItemNoodle NoodleSozaiData
	{
		get { return _noodleSozaiData; }
		set { _noodleSozaiData = value; }
	}
	
	/// <summary>
	/// Replacing the list swaps every spot the methods above iterate over; the constructor-built
	/// spots are dropped.
	/// </summary>
	public List<RamenEditorSozaiPlaceData> ToppingSozaiPlaceDataList
	{
		get { return _toppingSozaiPlaceDataList; }
		set { _toppingSozaiPlaceDataList = value; }
	}



}
