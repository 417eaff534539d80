/*
 * Groups up to four seats at a grid position. AddSeat ignores null and links the seat back to this
 * table, while RemoveSeat unlinks it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Table
{
	public Table(int index, Field.Point position)
	{
		Index = index;
		Position = position;
		seats = new List<Seat>();
	}

	public int Index { get; private set; }
	public Field.Point Position { get; private set; }
	public List<Seat> seats { get; private set; }
	public void AddSeat(Seat seat)
	{
		if (seat == null) { return; }
		DebugUtils.Assert(seats.Count < 4);
		seats.Add(seat);
		seat.table = this;
	}
	public void RemoveSeat(Seat seat)
	{
		DebugUtils.Assert(seats.Count > 0);
		seats.Remove(seat);
		seat.table = null;
	}

	public bool IsEmpty
	{
		get
		{
			return IsFull == false;
		}
	}
	/// <summary>
	/// Full only when every seat is taken. A table with no seats counts as full, so IsEmpty means a
	/// free seat exists.
	/// </summary>
	public bool IsFull
	{
		get
		{
			foreach (var seat in seats)
			{
				if (seat.IsFull == false)
				{
					return false;
				}
			}
			return true;
		}
	}
}
