/*
 * Holds a seat's index, grid position and facing, fixed at construction, plus its table link and
 * occupied flag.
 */
using UnityEngine;

public class Seat
{
	public Seat(int index, Field.Point position, int direction)
	{
		Index = index;
		Position = position;
		Direction = direction;
	}

	public int Index { get; private set; }
	public Field.Point Position { get; private set; }
	public int Direction { get; private set; }
	public Table table { get; set; }
	public bool IsFull { get; set; }
}
