/*
 * Groups shop item entries into fifteen lists, each with a matching isGet flag, and keeps all of
 * them in allArrayArray so they can be walked together. The constructor creates every list and
 * adds it to allArrayArray in field order, from arrayNew through array8. destroyShopItem walks
 * allArrayArray, calls destroy on each entry, empties every list, then empties allArrayArray
 * itself and resets every flag to false.
 */
using System.Collections.Generic;

public class RamenShopItemDataHolder {

	public bool isGetNew;
	public bool isGet1;
	public bool isGet2;
	public bool isGet4;
	public bool isGet6;
	public bool isGet7;
	public bool isGet7_1;
	public bool isGet7_2;
	public bool isGet7_3;
	public bool isGet7_4;
	public bool isGet7_5;
	public bool isGet7_6;
	public bool isGet7_7;
	public bool isGet7_8;
	public bool isGet8;
	
	public List<RamenShopShopItemSkelton> arrayNew;
	public List<RamenShopShopItemSkelton> array1;
	public List<RamenShopShopItemSkelton> array2;
	public List<RamenShopShopItemSkelton> array4;
	public List<RamenShopShopItemSkelton> array6;
	public List<RamenShopShopItemSkelton> array7;
	public List<RamenShopShopItemSkelton> array7_1;
	public List<RamenShopShopItemSkelton> array7_2;
	public List<RamenShopShopItemSkelton> array7_3;
	public List<RamenShopShopItemSkelton> array7_4;
	public List<RamenShopShopItemSkelton> array7_5;
	public List<RamenShopShopItemSkelton> array7_6;
	public List<RamenShopShopItemSkelton> array7_7;
	public List<RamenShopShopItemSkelton> array7_8;
	public List<RamenShopShopItemSkelton> array8 ;
	
	/// <summary>
	/// Holds the same list objects as the individual fields, not copies, so clearing through it
	/// also empties arrayNew through array8.
	/// </summary>
	public List<List<RamenShopShopItemSkelton>> allArrayArray;
	
	
	public RamenShopItemDataHolder()
	{
		allArrayArray = new List<List<RamenShopShopItemSkelton>>();
		
		arrayNew = new List<RamenShopShopItemSkelton>();
		array1 = new List<RamenShopShopItemSkelton>();
		array2 = new List<RamenShopShopItemSkelton>();
		array4 = new List<RamenShopShopItemSkelton>();
		array6 = new List<RamenShopShopItemSkelton>();
		array7 = new List<RamenShopShopItemSkelton>();

		array7_1 = new List<RamenShopShopItemSkelton>();
		array7_2 = new List<RamenShopShopItemSkelton>();
		array7_3 = new List<RamenShopShopItemSkelton>();
		array7_4 = new List<RamenShopShopItemSkelton>();
		array7_5 = new List<RamenShopShopItemSkelton>();
		array7_6 = new List<RamenShopShopItemSkelton>();
		array7_7 = new List<RamenShopShopItemSkelton>();
		array7_8 = new List<RamenShopShopItemSkelton>();
		array8 = new List<RamenShopShopItemSkelton>() ;
		
		allArrayArray.Add(arrayNew);
		allArrayArray.Add(array1);
		allArrayArray.Add(array2);
		allArrayArray.Add(array4);
		allArrayArray.Add(array6);
		allArrayArray.Add(array7);
		allArrayArray.Add(array7_1);
		allArrayArray.Add(array7_2);
		allArrayArray.Add(array7_3);
		allArrayArray.Add(array7_4);
		allArrayArray.Add(array7_5);
		allArrayArray.Add(array7_6);
		allArrayArray.Add(array7_7);
		allArrayArray.Add(array7_8);
		allArrayArray.Add(array8);	
	}
	
	
	
	/// <summary>
	/// Afterwards allArrayArray is empty while the individual list fields still point at their
	/// emptied lists; a second call only resets the flags, and lists filled later cannot be reached
	/// through allArrayArray.
	/// </summary>
	public void destroyShopItem(){
		
		foreach(List<RamenShopShopItemSkelton> tarray in allArrayArray){
			foreach(RamenShopShopItemSkelton shosksk in tarray){
				shosksk.destroy();
			}
			tarray.Clear();		
		}		
		allArrayArray.Clear();
		
		//flags
		isGetNew = false;
		isGet1  = false;
		isGet2  = false;
		isGet4  = false;
		isGet6  = false;
		isGet7  = false;
		isGet7_1 = false;
		isGet7_2 = false;
		isGet7_3 = false;
		isGet7_4 = false;
		isGet7_5 = false;
		isGet7_6 = false;
		isGet7_7 = false;
		isGet7_8 = false;
		isGet8  = false;
	}
}
