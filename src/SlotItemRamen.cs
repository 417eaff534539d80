/*
 * Represents one ramen slot, filled from a tower member, a ramen-value record, a friend's shop
 * slot or an obsolete list record. Each source carries different fields, so unfilled ones keep
 * their defaults. The nested Topping struct is built from the matching topping shapes, and some of
 * its constructors look names and categories up in the master item list. Count drives the sold-out
 * state and asks an attached RamenCell to refresh. SetParams refreshes an existing slot from a new
 * ramen-value record.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

/*
 * ラーメンアイテムのスロット情報管理
 */
public class SlotItemRamen : SlotItem {
	/// <summary>
	/// Created once and only cleared or appended to, so Toppings never returns null.
	/// </summary>
	public List<Topping>	toppings_ = new List<Topping>();

	private int				count_;
	private long			_workingPoint;
	public SlotItemRamen(int slotNo) : base(slotNo) {
	}

	/// <summary>
	/// The fixed ItemId "TOWER" keeps IsEmpty false. A noodle id missing from the master leaves
	/// NoodleSubCategoryId unset.
	/// </summary>
	public SlotItemRamen(APITowerGetStatus.Member member) : base(1) {
		ItemId				= "TOWER";
		Count				= member.Remain;
		SellPrice			= member.Sales;
		Umami				= member.TotalUmasa;
		SoupId				= member.SoupId;
		NoodleId			= member.NoodleId;
		ItemNoodle noodle	= StatusAccessor.Status.Master.ItemList.GetItem<ItemNoodle>(NoodleId);
		if (noodle != null) {
			NoodleSubCategoryId = noodle.ItemSubCategory;
		}

		for (int i = 0, n = member.ToppingNum; i < n; ++i) {
			this.Toppings.Add(new Topping(member.Toppings[i]));
		}
		Exp					= member.Exp;
		// Only this constructor sets the working point; slots made any other way report 0.
		_workingPoint		= member.TotalUmasa;
	}

    [Obsolete("Depricated.")]
	public SlotItemRamen (APIUramenRamenListDesc.Item item) : base(1) {
		ItemId				= item.ItemId;
		SlotNo				= item.SlotNo;
		ItemName			= item.ItemName;
		Count 				= item.Count;
		SellPrice			= item.Price;
		Taste				= item.Taste;

		SoupId				= item.SoupId;
		DonburiId			= item.DonburiId;
		RengeId				= item.RengeId;
		ChopstickId			= item.ChopstickId;
		NoodleId			= item.NoodleId;
		NoodleSubCategoryId = item.NoodleSubCategoryId;
		
		for (int i = 0, n = item.ToppingCount; i < n; ++i) {
			this.Toppings.Add(new Topping(item.Toppings[i]));
		}

		Exp					= item.Exp;
	}
	
	public SlotItemRamen (APIOperationGetRamenValue.RamenItem item) : base(1) {
		ItemId					= item.RamenId;
		SlotNo					= item.SlotNum;
		SellPrice				= item.Sales;
		Exp						= item.Exp;
		SalesBonus				= item.SalesBonus;
		ExpBonus				= item.ExpBonus;
		Umami 					= item.TotalUmasa;
		ItemName				= item.RamenName;
        Debug.Log("item.Remain 1 " + item.Remain);
		Count 					= item.Remain;

		SoupId 					= item.SoupId;
		SoupSubCategoryId 		= item.SoupCId;
		NoodleId 				= item.NoodleId;
		NoodleSubCategoryId 	= item.NoodleCId;

		for (int i = 0, n = item.ToppingNum; i < n; ++i) {
			Toppings.Add(new Topping(item.Toppings[i]));
		}
	}
	
	public SlotItemRamen (APIOperationGetFriendShopDirect.RamenSlot item) : base(1) {
		ItemId				= item.RamenId;
		SlotNo				= item.SlotNum;
		ItemName			= item.RamenName;
		SellPrice			= item.Price;
		Umami				= item.Umasa;

		SoupId				= item.SoupId;
		NoodleId			= item.NoodleId;

		// Unlike the tower constructor, these master lookups are used without a check, so the soup
		// and noodle ids must exist in the master item list.
		ItemSoupRecipe soupItem			= StatusAccessor.Status.Master.ItemList.GetItem<ItemSoupRecipe>(SoupId);
		SoupSubCategoryId					= soupItem.ItemSubCategory;

		ItemNoodle noodleItem			= StatusAccessor.Status.Master.ItemList.GetItem<ItemNoodle>(NoodleId);
		NoodleSubCategoryId					= noodleItem.ItemSubCategory;

		for (int i = 0, n = item.ToppingNum; i < n; ++i) {
			Toppings.Add(new Topping(item.Toppings[i]));
		}
	}

	/*
	 * Toppings.
	 */
	public struct Topping {
		public string ToppingId;
		public string ToppingCategoryId;
		public string ToppingName;
		public int ToppingPosition;
		public int ToppingAngle;
		public int ToppingZIndex;
		
		public Topping(APIUramenRamenListDesc.Topping topping) {
			ToppingId = topping.ToppingId;
			ToppingCategoryId = topping.ToppingCategoryId;
			ToppingName = topping.ToppingName;
			ToppingPosition = topping.ToppingPosition;
			ToppingAngle = topping.ToppingAngle;
			ToppingZIndex = topping.ToppingZIndex;
		}

		public Topping(APIOperationGetRamenValue.Topping topping) {
			ToppingId = topping.ToppingId;
			ToppingCategoryId = topping.ToppingCId;
			ToppingPosition = topping.Pos;
			ToppingAngle = topping.Angle;
			ToppingZIndex = topping.ZRoder;

			ItemTopping tp = StatusAccessor.Status.Master.ItemList.GetItem<ItemTopping>(ToppingId);
			ToppingName = tp.ItemName;
		}
		
		public Topping(APIOperationGetFriendShopDirect.Topping topping) {
			string[] toppingParam = topping.ToppingParam;

			// ToppingParam holds id, position, angle and z-order in that order. int.Parse throws
			// FormatException on non-numeric text, and a shorter array throws
			// IndexOutOfRangeException.
			ToppingId = toppingParam[ 0 ];
			ToppingPosition = int.Parse(toppingParam[ 1 ]);
			ToppingAngle = int.Parse(toppingParam[ 2 ]);
			ToppingZIndex = int.Parse(toppingParam[ 3 ]);

			ItemTopping tp = StatusAccessor.Status.Master.ItemList.GetItem<ItemTopping>(ToppingId);
			ToppingCategoryId = tp.ItemSubCategory;
			ToppingName = tp.ItemName;
		}

		public Topping( APITowerGetStatus.Topping topping ) {
			ToppingId			= topping.ToppingId;
			ToppingPosition		= topping.Pos;
			ToppingAngle		= topping.Angle;
			ToppingZIndex		= topping.ZOrder;

			ItemTopping tp  = StatusAccessor.Status.Master.ItemList.GetItem<ItemTopping>(ToppingId);
			// A topping missing from the master gives an empty category and name rather than
			// failing.
			if (tp != null) {
				ToppingCategoryId	= tp.ItemSubCategory;
				ToppingName			= tp.ItemName;
			}
			else {
				ToppingCategoryId	= string.Empty;
				ToppingName			= string.Empty;
			}
		}
	}
	
	public string SoupType			{ get; set; }
	public long SellPrice			{ get; set; }
	public long Exp					{ get; set; }
	public int Umami				{ get; set; }
	public string Taste				{ get; set; }
	public string SoupId			{ get; set; }
	public string DonburiId			{ get; set; }
	public string RengeId			{ get; set; }
	public string ChopstickId		{ get; set; }
	public string NoodleId			{ get; set; }
	public string NoodleSubCategoryId{ get; set; }
	public string SoupSubCategoryId	{ get; set; }
	public long SalesBonus			{ get; set; }
	public long ExpBonus			{ get; set; }
	
	// 販売回数
	public int SellCount			{ get; set; }
	
	public RamenCell RamenCell		{ get; set; }

	public long WorkingPoint {
		get { return _workingPoint; }
	}

	public void SetParams(APIOperationGetRamenValue.RamenItem item) {
		ItemId					= item.RamenId;
		SlotNo					= item.SlotNum;
		SellPrice				= item.Sales;
		Exp						= item.Exp;
		SalesBonus				= item.SalesBonus;
		ExpBonus				= item.ExpBonus;
		Umami 					= item.TotalUmasa;
		ItemName				= item.RamenName;
        Debug.Log("item.Remain 2 " + item.Remain);
		Count 					= item.Remain;

		SoupId 					= item.SoupId;
		SoupSubCategoryId 		= item.SoupCId;
		NoodleId 				= item.NoodleId;
		NoodleSubCategoryId 	= item.NoodleCId;
		
		// Cleared before refilling, so repeated calls replace the toppings instead of appending to
		// them.
		Toppings.Clear();
		for (int i = 0, n = item.ToppingNum; i < n; ++i) {
			Toppings.Add(new Topping(item.Toppings[i]));
		}
	}
	
	public List<Topping> Toppings {
		get { return toppings_; }
	}
	
	public bool IsEmpty {
		get { return string.IsNullOrEmpty(ItemId); }
	}
	
	public bool IsSoldOut {
		// A never-filled slot is empty, not sold out. Only a slot with an ItemId and a zero Count
		// counts as sold out.
		get { return !IsEmpty && Count == 0; }
	}
	/// <summary>
	/// Alias of Count, so writes also go through its RamenCell refresh.
	/// </summary>
	public int LotCount {
		get { return Count; }
		set { Count = value; }
	}
	public int Count {
		get { return count_; }
		set { 
			count_ = value;
			// Constructors set Count before any RamenCell is attached, so the cell is refreshed
			// only for later changes.
			if(RamenCell != null)
				RamenCell.SetCount();
		}
	}

	public override string ToString() {
		string str = "SlotItemRamen\n";
		str += "ItemId : " + this.ItemId + "\n";
		str += "ItemName : " + this.ItemName + "\n";
		str += "Count : " + this.Count + "\n";
		str += "Price : " + this.SellPrice;
		
		return str;
	}
}
