/*
 * Runs an A*-style best-first grid search, one expansion per Process call. The open list holds
 * partial routes, cells stored newest first, sorted by estimated total cost. Each step pops the
 * cheapest route and finishes when its newest cell is the goal. Otherwise it marks that cell
 * visited and queues routes to its unvisited neighbours. The finished route is reversed into a
 * Path from source to destination at the given speed.
 */
using System.Collections.Generic;
using UnityEngine;

// 経路探索
public class SearchPath : Task
{
	// (b) 到着によってゴールまでのコストはゼロになる
	// (c) 壁の位置はわかっている（探索前に壁の場所へ歩くことは無い）
	// (d) １ステップでは常に同じ量移動する
	private Field field_;	// 全体の座標をグラフ上の頂点で表現
	private Field.Point src_;	// 出発点
	private Field.Point dest_;	// 到着点
	private int srcIndex_ = 0;	// 出発点
	private int destIndex_ = 0;	// 到着点
	private bool[] visited_;	// 既知の点
	private List<Node> list_;	// 経路上の点
	private float speed_;

	private class Node
	{
		public int totalCost;	// 区間最小コストたち（経路）
		public int heuristic;	// ゴールまでの良スコア
		public List<int> indices;	// 頂点
		public Node(int totalCost, int heuristic, List<int> indices) { this.totalCost = totalCost; this.heuristic = heuristic; this.indices = indices; }
	}

	public SearchPath(Field field, Field.Point src, Field.Point dest, float speed = 1f)
	{
		list_ = new List<Node>();
		field_ = field;
		src_ = src;
		dest_ = dest;
		srcIndex_ = field_.Point2Index(src);
		destIndex_ = field_.Point2Index(dest);
		speed_ = speed;
		visited_ = new bool[field_.Width * field_.Height];
		for (int i = 0, max = field_.Width * field_.Height; i < max; i++)
		{
			visited_[i] = false;
		}

		{
			var heuristic = field.Heuristic(src, dest);
			List<int> l = new List<int>();
			l.Add(srcIndex_);
			// The start route has no travelled cost, so its total equals its heuristic.
			list_.Add(new Node(heuristic, heuristic, l));
		}
	}

	public Field.Point GetSrcPoint()
	{
		return src_;
	}
	public Field.Point GetDestPoint()
	{
		return dest_;
	}

	private void InsertPath(int totalCost, int heuristic, List<int> indices)
	{
		// Inserting before the first strictly larger total keeps the list sorted and leaves
		// equal-cost routes in arrival order.
		var pos = list_.FindIndex(obj => obj.totalCost > totalCost);
		if (pos >= 0)
		{
			list_.Insert(pos, new Node(totalCost, heuristic, indices));
		}
		else
		{
			list_.Add(new Node(totalCost, heuristic, indices));
		}
	}
	public override void Process()
	{
		if (IsDone == false)
		{
			var node = list_[0];
			list_.RemoveAt(0);

			var index = node.indices[0];
			if (index == destIndex_)
			{
				node.indices.Reverse();
				var path = new Path(speed_);
				foreach (var i in node.indices)
				{
					var point = field_.Index2Point(i);
					path.Add(point);
				}
				Result = path;
				IsDone = true;
			}
			else if (visited_[index] == false)
			{
				visited_[index] = true;
				var nodes = field_.GetNodes(index);
				foreach (var v in nodes)
				{
					if (visited_[v.index] == false)
					{
						var heuristic = field_.Heuristic(field_.Index2Point(v.index), field_.Index2Point(destIndex_));
						List<int> l = new List<int>();
						l.Add(v.index);
						l.AddRange(node.indices);
						// The total is the parent's travelled cost (its total minus its heuristic)
						// plus the step cost plus the new heuristic. For example, parent total 7
						// with heuristic 4, step 1 and new heuristic 3 gives 3 + 1 + 3 = 7.
						InsertPath(heuristic + v.cost + node.totalCost - node.heuristic, heuristic, l);
					}
				}
			}
		}
	}
}
