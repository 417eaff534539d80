/*
 * Holds three lists of material card objects and tears them all down together. The constructor
 * also registers the three lists in allArrayArray, in the order 3, 2, 4, so destroyItem can walk
 * them as one collection.
 */
using UnityEngine;
using System.Collections.Generic;

public class RamenEditorItemDataHolder
{
	/// <summary>
	/// アイテム情報を保存する場所
	/// </summary>
	public bool isGet3;
	public bool isGet2;
	public bool isGet4;
	public List<RamenEditorSozaiCardSkelton> array3;
	public List<RamenEditorSozaiCardSkelton> array2;
	public List<RamenEditorSozaiCardSkelton> array4;
	public List<List<RamenEditorSozaiCardSkelton>> allArrayArray;
	
	
	public  RamenEditorItemDataHolder(){
		this.array3 = new List<RamenEditorSozaiCardSkelton>();
		this.array2 = new List<RamenEditorSozaiCardSkelton>();
		this.array4 = new List<RamenEditorSozaiCardSkelton>();
		
		this.allArrayArray = new List<List<RamenEditorSozaiCardSkelton>>();
		this.allArrayArray.Add(this.array3);
		this.allArrayArray.Add(this.array2);
		this.allArrayArray.Add(this.array4);
	}
	
	//--------
	//目的：アイテム配列に入っているアイテムデータを消す
	//入力：アイテム配列
	//出力：なし
	//--------
	/// <summary>
	/// アイテム配列に入っているアイテムデータを消す
	/// </summary>
	public void destroyItem(){

		// Each card's destroy is called before its list is emptied. allArrayArray itself is
		// cleared afterward, so a later call finds nothing to walk, even if cards have since been
		// added to array3, array2 or array4.
		foreach(List<RamenEditorSozaiCardSkelton> itemList in this.allArrayArray)
		{
			foreach(RamenEditorSozaiCardSkelton item in itemList)
			{
				item.destroy();
			}
			itemList.Clear();
		}
		this.allArrayArray.Clear();
	}
}
