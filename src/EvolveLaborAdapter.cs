/*
 * Feeds LaborEvolve's scrolling list: GetItemCount reports how many labors are in items, and
 * GetView takes a pooled row or instantiates mEvolveLaborUnit, then binds items[position] through
 * EvolveLaborUnit.Initialize. ClearItems only empties the list; callers refill items.
 */
using System.Collections.Generic;
using UnityEngine;

// バイトのデータアダプター
public class EvolveLaborAdapter : LiteUIGridAdapter
{
	// インスタンス化するバイトの雛形
	public GameObject mEvolveLaborUnit;
	// バイトのデータ
	public List<ItemLabor> items = new List<ItemLabor>();
	public LaborEvolve mMain;

	// すべてのアイテムビューの取得
	// (positon)アダプターのアイテムビューへのインデックス
	public override Transform GetView(int position)
	{
		// プールの中身が空なら
		GameObject gameObject;
		if (PoolIsEmpty())
		{
			// バイトのアイテム雛形からインスタンス化
			gameObject = Instantiate(mEvolveLaborUnit) as GameObject;
		}
		else
		{
			// プールから取得
			gameObject = PopFromPool();
		}
		
		// バイトのデータを取得
		EvolveLaborUnit unitItem = gameObject.GetComponent<EvolveLaborUnit>();
		// 取得したバイトデータを更新
		unitItem.Initialize(items[position]);
		// Every row, pooled or new, goes through Initialize, so it shows the item for its current
		// position.
		return gameObject.transform;
	}
	// アイテムデータ取得
	public override int GetItemCount(){
		return items.Count;
	}
	// アイテムデータ解放
	public void ClearItems(){
		items.Clear ();
	}
}
