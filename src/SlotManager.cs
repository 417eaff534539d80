/*
 * Creates slot cells from a prefab under a UIGrid and finds them again by slot number or by
 * selection. Start records the parent panel's position and clip range. Reposition restores both
 * before laying out the grid, which puts any scrolled view back to its starting place.
 */
using UnityEngine;

[RequireComponent (typeof(UIGrid))]
public class SlotManager : MonoBehaviour
{
	public GameObject itemPrefab;
	public LockedCell lockedCell;
	
	private 	Transform trans_;
	
	private		UIPanel panel_;
	private		Vector3 defaultPos_;
	private		Vector4 defaultClipRanege_;
	
	protected  	UIGrid			grid_;
	
	public delegate void	OnSelectSlotDelegate( int slotNo );
	protected	OnSelectSlotDelegate	onSelected_;
	
	
	void Awake()
	{
		grid_ = GetComponent<UIGrid>();
		trans_ = grid_.transform;
	}
	
	
	void Start()
	{
		panel_ = transform.parent.GetComponent<UIPanel>();
		// Without a parent UIPanel, nothing is recorded and Reposition only lays out the grid.
		if( panel_ == null ){ return; }
		
		defaultPos_ = transform.parent.localPosition;
		defaultClipRanege_ = panel_.clipRange;
	}

	/* 
	 * スロットにアイテム追加する。
	 */
	public T AddSlotItem<T>( int slotNo ) where T : BaseCell
	{
		GameObject item = Instantiate(itemPrefab,Vector3.zero, Quaternion.identity ) as GameObject;
		// Each item is named after its slot number. The grid is repositioned after parenting so
		// the new item takes its place.
		item.name = slotNo.ToString();
		item.transform.parent = trans_;
		item.transform.localScale = Vector3.one;
		grid_.Reposition();
		
		T cell = item.GetComponent<T>();
		cell.SlotNo = slotNo;
		cell.Manager = this;
		
		return cell;
	}

	/*
	 * 内部の並べる処理。こっそりクリッピングの調整もやってます。
	 */
	public void Reposition()
	{
		//クリッピング位置の調整
		if ( panel_ != null )
		{
			panel_.gameObject.transform.localPosition = defaultPos_;
			panel_.clipRange = defaultClipRanege_;
		}
		
		grid_.Reposition();
	}
	
	
	/*
	 * 引数に指定したスロットを取得。TがBaseCellの派生クラスで指定する。
	 */
	public T GetSlotItem<T>( int slotNo ) where T : BaseCell
	{
		// Scans children in order and returns the first cell of type T with this slot number.
		// Returns null if none matches.
		for( int i = 0, max = trans_.childCount; i < max; i++ )
		{
			T cell = trans_.GetChild(i).gameObject.GetComponent<T>();
			if( cell != null ){
				if( cell.SlotNo == slotNo ){
					return cell;
				}
			}
		}
		
		return null;
	}
	
	
	/*
	 * 選択中項目の取得
	 */
	public T GetSelectedItem<T>() where T : BaseCell
	{
		// Returns the first selected cell of type T, or null.
		for( int i = 0, max = trans_.childCount; i < max; i++ )
		{
			T cell = trans_.GetChild(i).gameObject.GetComponent<T>();
			if( cell != null && cell.IsSelected ){
				return cell;
			}
		}
		return null;
	}
	
	
	public OnSelectSlotDelegate onSelectSlotDelegate
	{
		get{ return onSelected_; }
		set{ onSelected_ = value; }
	}
}
