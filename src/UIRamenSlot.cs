using UnityEngine;

/// <summary>
/// The row of ramen slot cells (RamenCell) of a RamenSlot: the shop's own in the sale screens, a
/// friend's or a tower member's elsewhere. Selecting a cell reports its slot number to the
/// delegate given with the slot.
/// </summary>
public class UIRamenSlot : SlotManager
{
	public GameObject balloon;

	public RamenSlot RamenSlot { get; private set; }

	/// <summary>
	/// Lays out one cell per slot, then the locked cell for the next slot to open. isReposition
	/// puts the list back to its start.
	/// </summary>
	public void SetRamenSlot(RamenSlot slot, bool isReposition, bool isMyShop, OnSelectSlotDelegate onSelect)
	{
		RamenSlot = slot;
		onSelected_ = onSelect;

		for (int i = grid_.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = grid_.transform.GetChild(i);
			if (child.GetComponent<RamenCell>() != null)
			{
				child.parent = null;
				Destroy(child.gameObject);
			}
		}
		for (int slotNo = 1, n = slot.Count; slotNo <= n; slotNo++)
		{
			RamenCell cell = AddSlotItem<RamenCell>(slotNo);
			cell.isMyShop = isMyShop;
			SetCell(cell, slot.GetRamen(slotNo));
		}
		if (lockedCell != null)
		{
			// Moved behind the new cells.
			lockedCell.transform.parent = null;
			lockedCell.transform.parent = grid_.transform;
			lockedCell.transform.localScale = Vector3.one;
			lockedCell.SetLevel(slot.Level);
		}
		if (isReposition)
		{
			Reposition();
		}
		else
		{
			grid_.Reposition();
		}
	}

	/// <summary>
	/// Shows the slot's ramen in the cells already laid out.
	/// </summary>
	public void UpdateRamenSlot(RamenSlot slot, bool isReposition)
	{
		RamenSlot = slot;
		for (int slotNo = 1, n = slot.Count; slotNo <= n; slotNo++)
		{
			RamenCell cell = GetSlotItem<RamenCell>(slotNo);
			if (cell != null)
			{
				SetCell(cell, slot.GetRamen(slotNo));
			}
		}
		if (isReposition)
		{
			Reposition();
		}
	}

	private void SetCell(RamenCell cell, SlotItemRamen ramen)
	{
		cell.Ramen = ramen;
		if (ramen != null)
		{
			ramen.RamenCell = cell;
		}
	}

	/// <summary>
	/// Selects the cell of slotNo as a tap on it does.
	/// </summary>
	public void Select(int slotNo)
	{
		RamenCell cell = GetSlotItem<RamenCell>(slotNo);
		if (cell != null)
		{
			grid_.transform.BroadcastMessage("OnSelectCell", cell, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Called by the cell that becomes selected.
	/// </summary>
	public void OnSelected(RamenCell cell)
	{
		if (onSelected_ != null)
		{
			onSelected_(cell.SlotNo);
		}
	}

	public void SetBalloon(bool isShow)
	{
		if (balloon != null)
		{
			balloon.SetActive(isShow);
		}
	}

	/// <summary>
	/// The bowls still for sale in all the slots.
	/// </summary>
	public int RamenTotalSellCount()
	{
		int count = 0;
		if (RamenSlot != null)
		{
			foreach (SlotItemRamen ramen in RamenSlot)
			{
				if (ramen != null && !ramen.IsEmpty && ramen.Count > 0)
				{
					count += ramen.Count;
				}
			}
		}
		return count;
	}
}
