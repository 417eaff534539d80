/*
 * Builds a walkable grid from a rows-by-columns array of cell code strings, where each cell holds
 * layers and only the first two are read. Parse first gives each cell a movement cost from the
 * first letter of its codes, recording seats, the chef cell, the counter and the door as it goes.
 * It then links every cell to its in-range orthogonal neighbours, each link carrying that
 * neighbour's cost, and flood-fills from the door to list the reachable cells. Cells are addressed
 * either as a Point or as a row-major index, y * Width + x. The seat queries filter Seats by
 * IsFull.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Field
{
	public struct Point
	{
		public int x;

		public int y;

		public Point(int x, int y)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Rounds each coordinate to the nearest int, so a ghost at (2.6, 3.1) falls in cell (3,
		/// 3).
		/// </summary>
		public Point(float x, float y)
		{
			this.x = Mathf.RoundToInt(x);
			this.y = Mathf.RoundToInt(y);
		}

		public override string ToString()
		{
			return "(" + x + "," + y + ")";
		}
	}

	/// <summary>
	/// One adjacency entry: index is the neighbouring cell and cost is the cost stored for that
	/// neighbour, so it is the price of stepping into it.
	/// </summary>
	public struct Node
	{
		public int cost;

		public int index;

		public Node(int cost, int index)
		{
			this.cost = cost;
			this.index = index;
		}
	}

	/// <summary>
	/// Only cells costing CostLow or less count as reachable floor in CreateReachable; higher-cost
	/// cells still get links in nodes_, carrying their cost.
	/// </summary>
	private const int CostHigh = 100000;

	private const int CostMiddle = 100;

	private const int CostLow = 1;

	/// <summary>
	/// Indexed as [row][column][layer]; each code's first letter selects its case in Parse.
	/// </summary>
	private string[][][] data_;

	private int[][] costs_;

	private List<Node>[] nodes_;

	public int Width
	{
		get;
		private set;
	}

	public int Height
	{
		get;
		private set;
	}

	public int ChefDirection
	{
		get;
		private set;
	}

	public Point ChefPosition
	{
		get;
		private set;
	}

	public int CounterIndex
	{
		get;
		private set;
	}

	public int DoorIndex
	{
		get;
		private set;
	}

	public int ExitIndex
	{
		get;
		private set;
	}

	public int EntranceIndex
	{
		get;
		private set;
	}

	public List<int> ReachableIndices
	{
		get;
		private set;
	}

	public List<Seat> Seats
	{
		get;
		private set;
	}

	/// <summary>
	/// Seats and ReachableIndices must exist before Parse runs, because Parse adds to both.
	/// </summary>
	public Field(string[][][] data)
	{
		ReachableIndices = new List<int>();
		Seats = new List<Seat>();
		data_ = data;
		Parse();
	}

	private void Parse()
	{
		Height = data_.Length;
		// Width comes from row 0, and every row is then read with that width.
		Width = data_[0].Length;
		costs_ = new int[Height][];
		for (int i = 0; i < Height; i++)
		{
			costs_[i] = new int[Width];
			for (int j = 0; j < Width; j++)
			{
				costs_[i][j] = 0;
			}
		}
		for (int k = 0; k < Height; k++)
		{
			for (int l = 0; l < Width; l++)
			{
				// Layers past the second are ignored.
				int layerCount = Mathf.Min(data_[k][l].Length, 2);
				for (int layer = 0; layer < layerCount; layer++)
				{
					string code = data_[k][l][layer];
					if (code == null)
					{
						continue;
					}
					// Each matching case sets the cost and continues to the next layer, skipping
					// the fallback below, so a matching code in layer 1 overwrites the cost from
					// layer 0.
					switch (code.Substring(0, 1))
					{
					case "D":
						costs_[k][l] = CostHigh;
						continue;
					case "C":
						costs_[k][l] = CostMiddle;
						// The digit at position 4 is passed in, but CreateSeat replaces it with
						// the direction toward the neighbouring table.
						Seats.Add(CreateSeat(l, k, int.Parse(code.Substring(4, 1))));
						continue;
					case "J":
						costs_[k][l] = CostHigh;
						continue;
					case "Z":
						costs_[k][l] = CostHigh;
						// The digit at position 4 picks the neighbour that holds the chef.
						// ChefDirection uses Ghost.Walk's numbering (0 is +x, 1 is +y, 2 is -x, 3
						// is -y), so the chef faces back toward this cell: digit 0 puts the chef
						// at x+1 facing 2. The neighbour's CostMiddle survives that cell's own
						// fallback, which only fills zeros.
						switch (int.Parse(code.Substring(4, 1)))
						{
						case 0:
							costs_[k][l + 1] = CostMiddle;
							ChefPosition = new Point(l + 1, k);
							ChefDirection = 2;
							break;
						case 1:
							costs_[k + 1][l] = CostMiddle;
							ChefPosition = new Point(l, k + 1);
							ChefDirection = 3;
							break;
						case 2:
							costs_[k][l - 1] = CostMiddle;
							ChefPosition = new Point(l - 1, k);
							ChefDirection = 0;
							break;
						case 3:
							costs_[k - 1][l] = CostMiddle;
							ChefPosition = new Point(l, k - 1);
							ChefDirection = 1;
							break;
						}
						continue;
					case "B":
						costs_[k][l] = CostHigh;
						CounterIndex = GetIndex(l, k);
						continue;
					case "T":
						costs_[k][l] = CostLow;
						DoorIndex = GetIndex(l, k);
						ExitIndex = GetIndex(l, k);
						// The entrance is the next index, which is the cell right of the door in
						// the same row when the door is not on the right edge.
						EntranceIndex = GetIndex(l, k) + 1;
						continue;
					}
					// Unmatched codes give floor cost only if no earlier layer set a cost.
					if (costs_[k][l] == 0)
					{
						costs_[k][l] = CostLow;
					}
				}
			}
		}
		// All costs must be final here, because each Node copies the cost of its target cell.
		nodes_ = new List<Node>[Width * Height];
		for (int m = 0; m < Width * Height; m++)
		{
			nodes_[m] = new List<Node>();
		}
		for (int y = 0; y < Height; y++)
		{
			for (int x = 0; x < Width; x++)
			{
				AddLink(x, y);
			}
		}
		bool[][] reachableFlags = new bool[Height][];
		for (int y = 0; y < Height; y++)
		{
			reachableFlags[y] = new bool[Width];
			for (int x = 0; x < Width; x++)
			{
				reachableFlags[y][x] = false;
			}
		}
		// Runs last because it reads costs_ and ChefPosition, which are both set in the cost loop.
		CreateReachable(ReachableIndices, reachableFlags, DoorPosition.x, DoorPosition.y);
		reachableFlags = null;
	}

	private Table CreateTable(int x, int y)
	{
		// A cell counts as a table when its second layer starts with "D".
		if (IsInRange(x, y) && data_[y][x] != null && data_[y][x].Length > 1 && data_[y][x][1].Substring(0, 1) == "D")
		{
			int index = GetIndex(x, y);
			return new Table(index, Index2Point(index));
		}
		return null;
	}

	private Table GetTable(int x, int y)
	{
		// Neighbours are tried left, right, up, down, and the first table found wins.
		Table table = CreateTable(x - 1, y);
		if (table != null)
		{
			return table;
		}
		table = CreateTable(x + 1, y);
		if (table != null)
		{
			return table;
		}
		table = CreateTable(x, y - 1);
		if (table != null)
		{
			return table;
		}
		table = CreateTable(x, y + 1);
		if (table != null)
		{
			return table;
		}
		return null;
	}

	/// <summary>
	/// Works out dir from the seat toward its table. A table at x+1 gives 0, at y+1 gives 1, at x-1
	/// gives 2, at y-1 gives 3; for example, seat (4,2) with table (4,3) gets 1.
	/// </summary>
	private Seat CreateSeat(int x, int y, int dir)
	{
		Table table = null;
		Seat seat = null;
		table = GetTable(x, y);
		int index = GetIndex(x, y);
		Point position = table.Position;
		Point point = Index2Point(index);
		if (position.x > point.x && position.y == point.y)
		{
			dir = 0;
		}
		else if (position.x < point.x && position.y == point.y)
		{
			dir = 2;
		}
		else if (position.x == point.x && position.y > point.y)
		{
			dir = 1;
		}
		else if (position.x == point.x && position.y < point.y)
		{
			dir = 3;
		}
		else
		{
			DebugUtils.Assert(false, string.Empty);
		}
		seat = new Seat(index, Index2Point(index), dir);
		seat.table = table;
		return seat;
	}

	/// <summary>
	/// Returns -1 for out-of-grid coordinates.
	/// </summary>
	private int GetIndex(int x, int y)
	{
		if (x >= 0 && x < Width && y >= 0 && y < Height)
		{
			return y * Width + x;
		}
		return -1;
	}

	/// <summary>
	/// Unlike GetIndex there is no range check; with Width 10, (3,2) gives 23.
	/// </summary>
	public int Point2Index(Point p)
	{
		return p.y * Width + p.x;
	}

	/// <summary>
	/// Inverse of Point2Index: with Width 10, index 23 gives (23 % 10, 23 / 10) = (3, 2).
	/// </summary>
	public Point Index2Point(int index)
	{
		return new Point(index % Width, Mathf.FloorToInt(index / Width));
	}

	/// <summary>
	/// Links are added left, right, up, down, skipping sides that fall off the grid.
	/// </summary>
	private void AddLink(int x, int y)
	{
		int index = GetIndex(x, y);
		if (IsInRange(x - 1, y))
		{
			nodes_[index].Add(new Node(costs_[y][x - 1], GetIndex(x - 1, y)));
		}
		if (IsInRange(x + 1, y))
		{
			nodes_[index].Add(new Node(costs_[y][x + 1], GetIndex(x + 1, y)));
		}
		if (IsInRange(x, y - 1))
		{
			nodes_[index].Add(new Node(costs_[y - 1][x], GetIndex(x, y - 1)));
		}
		if (IsInRange(x, y + 1))
		{
			nodes_[index].Add(new Node(costs_[y + 1][x], GetIndex(x, y + 1)));
		}
	}

	private bool IsInRange(int x, int y)
	{
		return x >= 0 && x < Width && y >= 0 && y < Height;
	}

	public List<Node> GetNodes(int index)
	{
		return nodes_[index];
	}

	/// <summary>
	/// Recursive depth-first fill. Every visited cell is flagged, so blocked cells are not
	/// revisited, but only cells costing CostLow or less, other than the chef cell, are listed and
	/// expanded.
	/// </summary>
	private void CreateReachable(List<int> indices, bool[][] flags, int x, int y)
	{
		flags[y][x] = true;
		if (costs_[y][x] <= CostLow && (ChefPosition.x != x || ChefPosition.y != y))
		{
			indices.Add(GetIndex(x, y));
			if (x - 1 >= 0 && !flags[y][x - 1])
			{
				CreateReachable(indices, flags, x - 1, y);
			}
			if (x + 1 < Width && !flags[y][x + 1])
			{
				CreateReachable(indices, flags, x + 1, y);
			}
			if (y - 1 >= 0 && !flags[y - 1][x])
			{
				CreateReachable(indices, flags, x, y - 1);
			}
			if (y + 1 < Height && !flags[y + 1][x])
			{
				CreateReachable(indices, flags, x, y + 1);
			}
		}
	}

	public Point GetReachablePoint()
	{
		int count = ReachableIndices.Count;
		if (count > 0)
		{
			// The list index is floor(r * (count - 1)): with 5 cells and r = 0.6 it picks index
			// floor(2.4) = 2. An empty list yields the (int.MaxValue, int.MaxValue) sentinel.
			return Index2Point(ReachableIndices[Mathf.FloorToInt(UnityEngine.Random.Range(0f, 1f) * (float)(count - 1))]);
		}
		return new Point(int.MaxValue, int.MaxValue);
	}

	public bool IsReachable(int index)
	{
		// Linear scan over the reachable list.
		int i = 0;
		for (int count = ReachableIndices.Count; i < count; i++)
		{
			if (ReachableIndices[i] == index)
			{
				return true;
			}
		}
		return false;
	}

	public Point EntrancePosition
	{
		get
		{
			return Index2Point(EntranceIndex);
		}
	}

	public Point ExitPosition
	{
		get
		{
			return Index2Point(ExitIndex);
		}
	}

	public Point DoorPosition
	{
		get
		{
			return Index2Point(DoorIndex);
		}
	}

	public Point CounterPosition
	{
		get
		{
			return Index2Point(CounterIndex);
		}
	}

	public int FarIndex
	{
		get
		{
			return GetIndex(Width - 1, Height - 1 + 10);
		}
	}

	public Point FarPosition
	{
		get
		{
			return Index2Point(FarIndex);
		}
	}

	public int ChefIndex
	{
		get
		{
			return Point2Index(ChefPosition);
		}
	}

	public int Heuristic(Point src, Point dest)
	{
		// Manhattan distance: from (1,2) to (4,0) it is 3 + 2 = 5.
		int dx = dest.x - src.x;
		int dy = dest.y - src.y;
		return ((dx >= 0) ? dx : (-dx)) + ((dy >= 0) ? dy : (-dy));
	}

	public int GetEmptySeatCount()
	{
		int count = 0;
		using (List<Seat>.Enumerator enumerator = Seats.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Seat current = enumerator.Current;
				if (!current.IsFull)
				{
					count++;
				}
			}
		}
		return count;
	}

	public Seat GetEmptySeat()
	{
		List<Seat> list = new List<Seat>();
		using (List<Seat>.Enumerator enumerator = Seats.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Seat current = enumerator.Current;
				if (!current.IsFull)
				{
					list.Add(current);
				}
			}
		}
		if (list.Count > 0)
		{
			// Scales r by the empty-seat count: with 3 empty seats and r = 0.5, floor(1.5) picks
			// the second one.
			int index = Mathf.FloorToInt(list.Count * UnityEngine.Random.Range(0f, 1f));
			return list[index];
		}
		// Null means every seat is full.
		return null;
	}

	/// <summary>
	/// Returns a new list of full seats; changing it does not change Seats.
	/// </summary>
	public List<Seat> GetInUseSeats()
	{
		List<Seat> list = new List<Seat>();
		using (List<Seat>.Enumerator enumerator = Seats.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Seat current = enumerator.Current;
				if (current.IsFull)
				{
					list.Add(current);
				}
			}
		}
		return list;
	}
}
