/*
 * Keeps eighteen lists of inventory item objects in three groups, each list with a matching flag,
 * plus one master list that the constructor fills with all eighteen. Teardown walks the master
 * list to destroy every item and empty every list, then empties the master list itself.
 */
using System.Collections.Generic;

public class RamenInventoryItemDataHolder
{
	public bool isGet1 = false, isGet1_1 = false, isGet1_2 = false, isGet1_3 = false, isGet1_4 = false, isGet1_5 = false, isGet1_6 = false;
	public bool isGet2 = false, isGet2_1 = false, isGet2_2 = false, isGet2_3 = false;
	public bool isGet4 = false, isGet4_1 = false, isGet4_2 = false, isGet4_3 = false, isGet4_4 = false, isGet4_5 = false, isGet4_6 = false;

	public List<RamenInventoryInventoryItemSkelton> array1 = new List<RamenInventoryInventoryItemSkelton>(), array1_1 = new List<RamenInventoryInventoryItemSkelton>(), array1_2 = new List<RamenInventoryInventoryItemSkelton>(), array1_3 = new List<RamenInventoryInventoryItemSkelton>(), array1_4 = new List<RamenInventoryInventoryItemSkelton>(), array1_5 = new List<RamenInventoryInventoryItemSkelton>(), array1_6 = new List<RamenInventoryInventoryItemSkelton>();
	public List<RamenInventoryInventoryItemSkelton> array2 = new List<RamenInventoryInventoryItemSkelton>(), array2_1 = new List<RamenInventoryInventoryItemSkelton>(), array2_2 = new List<RamenInventoryInventoryItemSkelton>(), array2_3 = new List<RamenInventoryInventoryItemSkelton>();
	public List<RamenInventoryInventoryItemSkelton> array4 = new List<RamenInventoryInventoryItemSkelton>(), array4_1 = new List<RamenInventoryInventoryItemSkelton>(), array4_2 = new List<RamenInventoryInventoryItemSkelton>(), array4_3 = new List<RamenInventoryInventoryItemSkelton>(), array4_4 = new List<RamenInventoryInventoryItemSkelton>(), array4_5 = new List<RamenInventoryInventoryItemSkelton>(), array4_6 = new List<RamenInventoryInventoryItemSkelton>();

	/// <summary>
	/// Holds references to the same list objects as the named fields, so clearing a list through it
	/// also empties the matching field.
	/// </summary>
	public List<List<RamenInventoryInventoryItemSkelton>> allArrayArray = new List<List<RamenInventoryInventoryItemSkelton>>();

	/// <summary>
	/// Order sets the index: 0 to 6 are array1 to array1_6, 7 to 10 are array2 to array2_3, and 11
	/// to 17 are array4 to array4_6.
	/// </summary>
	public RamenInventoryItemDataHolder() {
		allArrayArray.Add(array1);
		allArrayArray.Add(array1_1);
		allArrayArray.Add(array1_2);
		allArrayArray.Add(array1_3);
		allArrayArray.Add(array1_4);
		allArrayArray.Add(array1_5);
		allArrayArray.Add(array1_6);
		allArrayArray.Add(array2);
		allArrayArray.Add(array2_1);
		allArrayArray.Add(array2_2);
		allArrayArray.Add(array2_3);
		allArrayArray.Add(array4);
		allArrayArray.Add(array4_1);
		allArrayArray.Add(array4_2);
		allArrayArray.Add(array4_3);
		allArrayArray.Add(array4_4);
		allArrayArray.Add(array4_5);
		allArrayArray.Add(array4_6);
	}

	public void destroyInventoryItem() {
		foreach (List<RamenInventoryInventoryItemSkelton> tempArray in allArrayArray) {
			foreach (RamenInventoryInventoryItemSkelton is_ in tempArray) {
				is_.destroy();
			}
			// Emptied only after its loop ends, because changing a List during foreach over it
			// throws.
			tempArray.Clear();
		}
		// Afterwards a second call finds nothing to walk, and the named fields stay empty but are
		// no longer reachable through this list.
		allArrayArray.Clear();
	}
}
