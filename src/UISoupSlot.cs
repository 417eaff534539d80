using UnityEngine;

/// <summary>
/// The row of soup slot cells (SoupCell) of the shop's SoupSlot. It lays itself out from the
/// player's soup slots when it first shows; selecting a cell reports its slot number to the delegate.
/// </summary>
public class UISoupSlot : SlotManager
{
	public SoupSlot SoupSlot { get; private set; }

	private void OnEnable()
	{
		if (SoupSlot == null)
		{
			SetSoupSlot(StatusAccessor.Status.MyStatus.SoupSlot, true, null);
		}
	}

	/// <summary>
	/// Lays out one cell per slot (an empty soup for an empty slot), then the locked cell for the
	/// next slot to open. isReposition puts the list back to its start.
	/// </summary>
	public void SetSoupSlot(SoupSlot slot, bool isReposition, OnSelectSlotDelegate onSelect)
	{
		SoupSlot = slot;
		onSelected_ = onSelect;

		for (int i = grid_.transform.childCount - 1; i >= 0; i--)
		{
			Transform child = grid_.transform.GetChild(i);
			if (child.GetComponent<SoupCell>() != null)
			{
				child.parent = null;
				Destroy(child.gameObject);
			}
		}
		for (int slotNo = 1, n = slot.SlotCount; slotNo <= n; slotNo++)
		{
			SoupCell cell = AddSlotItem<SoupCell>(slotNo);
			SlotItemSoup soup = slot.GetSoup(slotNo);
			cell.Soup = (soup != null) ? soup : new SlotItemSoup(slotNo);
		}
		if (lockedCell != null)
		{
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
	/// Called by the cell that is tapped.
	/// </summary>
	public void OnSelected(SoupCell cell)
	{
		if (onSelected_ != null)
		{
			onSelected_(cell.SlotNo);
		}
	}
}
