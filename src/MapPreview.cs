/*
 * A MonoBehaviour that lays out a shop map in isometric coordinates, scales and shifts it to fit
 * the view, and keeps its drawable objects depth-sorted. SetLayout looks up the layout CSV by id.
 * BuildMap clears the old data, parses the new, fits scale and offset, starts sprite loading and
 * hooks per-frame sorting on the Root. Objects register through AddObject and are resorted by
 * Priority, and the caller's callback fires from OnMapDataReady.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Root))]
public class MapPreview : MonoBehaviour
{
	public const int UnitWidth = 80;
	public const int UnitHeight = 40;
	public const int UnitWidth_2 = 40;
	public const int UnitHeight_2 = 20;

	public bool IsReady { get; private set; }

	public delegate void OnLoadedDelegate(bool success, MapPreview map);
	protected OnLoadedDelegate onLoaded_ = null;

	private Root root_ = null;

	private MapData mapData_ = null;
	private List<IMapObject> objects_ = new List<IMapObject>();

	private float scale_ = 1;
	public float Scale {
		get {return scale_;}
		set {
			if (scale_ != value)
			{
				scale_ = value;
				this.gameObject.transform.localScale = new Vector3(scale_, scale_, 1);
			}
		}
	}

	private Vector3 originalPosition_;

	public static Vector2 Grid2Position(float x, float y, float z = 0)
	{
		// Cells are diamonds 80 wide and 40 tall. (x=2, y=1, z=0) maps to (40, -60), and each step
		// in z lifts the point by 40.
		return new Vector2(40 * (x - y), -20 * (x + y) + 40 * z);
	}

	protected float offsetX_;
	protected float offsetY_;

	void Awake()
	{
		this.originalPosition_ = this.transform.localPosition;
	}

	protected virtual void Clear()
	{
		Root.OnEnterFrame = null;

		if (mapData_ != null) mapData_.Destroy();

		this.IsReady = false;
	}

	void Start()
	{
		// MEMO: アタッチと同時にスクリプトを取得しても空を掴む？
		gameObject.GetComponent<Root>().Pooling = true;
	}

	void OnDestroy()
	{

	}

	//-----------

	public void SetLayout(string layoutId, OnLoadedDelegate onLoaded=null)
	{
		List<ItemShopTemplate> list = StatusAccessor.Status.Master.ShopTemplateList;
		ItemShopTemplate shopInterior = list.Find(delegate(ItemShopTemplate shopInterior1){
			return shopInterior1.ItemId == layoutId;
		});
		
		// An unknown id builds nothing and never calls onLoaded.
		if (shopInterior != null) 
		{
			BuildMap(layoutId, shopInterior.LayoutData, onLoaded);
		}
	}

	protected virtual void BuildMap(string layoutId, string csv, OnLoadedDelegate onLoaded=null)
	{
		onLoaded_ = onLoaded;

		// Clear has to run while mapData_ still holds the old data, because it is what detaches
		// the old chips.
		Clear();

		// CSV から座標情報を読み込む
		this.mapData_ = new MapData(this);
		this.mapData_.Parse(layoutId, csv);
		
		// 縮尺を裏合わせる
		Scale = 720f / (mapData_.Width * UnitWidth_2 + mapData_.Height * UnitHeight + 26);

		// 表示の一番左下が原点になるようにy座標を下げるらしい
		offsetX_ = (mapData_.Width - mapData_.Height) * UnitHeight_2;
		// This uses integer arithmetic. With Width 10 and Height 8, offsetX is 40 and offsetY is
		// 173 - 494/2 = -74.
		offsetY_ = 173 - ((mapData_.Width + mapData_.Height) * UnitHeight_2 + 134) / 2;

		this.transform.localPosition = this.originalPosition_ - new Vector3(offsetX_, offsetY_, 0);

		mapData_.AttachSprite(this);

		Root.OnEnterFrame = OnEnterFrame;

		// IsReady is set here so OnEnterFrame starts sorting at once; OnMapDataReady sets it
		// again.
		this.IsReady = true;
	}

	public virtual void OnMapDataReady()
	{
		this.IsReady = true;

		if (onLoaded_ != null) onLoaded_(true, this);
	}

	//------------

	public MapData mapData { get { return mapData_; } }

	//----

	public void AddObject(IMapObject obj)
	{
		if (obj != null && ! objects_.Contains(obj))
		{
			objects_.Add(obj);
			Sort();
		}
	}

	public void RemoveObject(IMapObject obj)
	{
		objects_.Remove(obj);
	}

	public Sprite Root { get {
			if (root_ == null) root_ = gameObject.GetComponent<Root>();
			return root_;
		} }

	public virtual void OnEnterFrame(Sprite sprite)
	{
		if (! IsReady) return;

		Sort();
	}

	// ソート
	protected void Sort()
	{
		// Ready objects that have a sprite receive consecutive indexes, lowest Priority first,
		// with SetPriority advancing index through the ref.
		var index = 0;

		objects_.Sort(delegate(IMapObject a, IMapObject b) {
			return a.Priority.CompareTo(b.Priority);
		});

		foreach (var mapObject in objects_)
		{
			if (! mapObject.IsReady) continue;
			if (mapObject.Sprite != null) mapObject.Sprite.SetPriority(ref index);
		}
	}
}
