/*
 * Holds gacha content skeletons. The working list `array` is also the first entry of
 * `allArrayArray`, so destroying walks every list, including the working one.
 */
using UnityEngine;

public class RamenGachaContentItemDataHolder{

	public bool isGet;
	public System.Collections.Generic.List<RamenGachaContentItemSkelton> array;
	public System.Collections.Generic.List<System.Collections.Generic.List<RamenGachaContentItemSkelton>> allArrayArray;

	public RamenGachaContentItemDataHolder(){
		allArrayArray = new System.Collections.Generic.List<System.Collections.Generic.List<RamenGachaContentItemSkelton>>();
		array = new System.Collections.Generic.List<RamenGachaContentItemSkelton>();
		allArrayArray.Add(array);
	}

	/// <summary>
	/// Destroys every skeleton, empties each inner list, then empties the outer list. Afterwards
	/// `array` still refers to the emptied list, but that list is no longer inside `allArrayArray`.
	/// </summary>
	public void destroyGachaItem(){
		foreach( System.Collections.Generic.List<RamenGachaContentItemSkelton> arr in allArrayArray ){
			foreach( RamenGachaContentItemSkelton skl in arr ){
				skl.destroy();
			}
			arr.Clear();
		}
		allArrayArray.Clear();
	}
}
