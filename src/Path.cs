/*
 * Stores a grid route as a list of cells, each 1000 internal units long, and plays it back over
 * time. Next advances a position by speed and elapsed milliseconds and interpolates between the
 * current cell and the next. Playback stops at the last cell, which is what HasNext and IsReached
 * test. Chop and Interrupt shorten the route in place, so a walker already on it stops earlier.
 */
using System.Collections.Generic;
using UnityEngine;

public class Path
{
	private const int FPS = 15;
	private const float BaseTime = 1000.0f / FPS;
	private const int InternalUnit = 1000;
	private List<Field.Point> path_;
	private int position_;
	private int length_;
	private int velocity_;

	public Path(float speed = 1.0f)
	{
		path_ = new List<Field.Point>();
		// At 15 steps per second, speed 1 gives round(1000 / 15) = 67 units per 66.7 ms step,
		// about one cell per second.
		velocity_ = Mathf.RoundToInt(speed * InternalUnit / FPS);
	}

	public override string ToString()
	{
		string buff = string.Empty;
		for (int i = 0, max = path_.Count - 1; i < max; i++)
		{
			buff += path_[i].ToString() + ", ";
		}
		buff += path_[path_.Count - 1].ToString();
		return buff;
	}

	public int Count { get { return path_.Count; } }
	public int Length { get { return length_; } }
	/// <summary>
	/// A point equal to the previous one is dropped, so no zero-length segment appears. Each kept
	/// point adds 1000 units of length.
	/// </summary>
	public void Add(Field.Point iPoint)
	{
		int count = path_.Count;
		if (count > 0)
		{
			var prev = path_[count - 1];
			if (iPoint.x == prev.x && iPoint.y == prev.y)
			{
				return;
			}
		}
		path_.Add(iPoint);
		length_ += InternalUnit;
	}
	private Field.Point GetDirection(int index)
	{
		if (index < path_.Count - 1)
		{
			var cast = path_[index];
			var next = path_[index + 1];
			return new Field.Point(next.x - cast.x, next.y - cast.y);
		}
		return new Field.Point(0, 0);
	}

	/// <summary>
	/// Converts elapsed milliseconds into whole cells. At speed 1, 2000 ms gives 67 * 2000 / 66.7 /
	/// 1000 = 2.
	/// </summary>
	public int GetCurrentVelocity(float time)
	{
		return (int)(velocity_ * time / BaseTime / 1000f);
	}

	public struct Points
	{
		public Vector2 position;
		public Vector2 direction;
	}
	/**
	 * 次のポイントを取得
	 */
	public Points Next(long elapse)
	{
		// At speed 1, 100 ms adds 67 * 100 / 66.7 = 100 units. A position of 2500 means halfway
		// from cell 2 towards cell 3. The last cell caps it, with direction (0,0).
		position_ += (int)(velocity_ * elapse / BaseTime);
		if (position_ > length_ - InternalUnit)
		{
			position_ = length_ - InternalUnit;
		}

		var index = position_ / InternalUnit;
		var decimal_len = (position_ % InternalUnit) / (float)InternalUnit;
		Field.Point dir = GetDirection(index);
		Field.Point src = path_[index];
		return new Points()
		{
			position = new Vector2((src.x + dir.x * decimal_len), (src.y + dir.y * decimal_len)),
			direction = new Vector2(dir.x, dir.y)
		};
	}

	/**
	 * 次のポイントがあるかどうか
	 */
	public bool HasNext()
	{
		return (position_ < length_ - InternalUnit);
	}

	/**
	 * 到着地点を受け取る
	 */
	public Field.Point Destination
	{
		get
		{
			return path_[path_.Count - 1];
		}
	}
	/**
	 * 出発地点を受け取る
	 */
	public Field.Point Source
	{
		get
		{
			return path_[0];
		}
	}
	/**
	 * 指定座標の添字を取得
	 */
	public int GetIndex(Field.Point iPoint)
	{
		Field.Point buff;
		for (int i = 0, max = path_.Count; i < max; i++)
		{
			buff = path_[i];
			if (iPoint.x == buff.x && iPoint.y == buff.y)
			{
				return i;
			}
		}
		return -1;
	}
	/**
	 * 到着したかどうか
	 */
	public bool IsReached
	{
		get
		{
			return HasNext() == false;
		}
	}

	/**
	 * 指定されたインデックスの座標を取得する
	 */
	public Field.Point GetPosition(int index)
	{
		return path_[index];
	}
	/**
	 * 切り取る
	 */
	public void Chop(int index)
	{
		if (index >= 0)
		{
			while (path_.Count > index + 1)
			{
				path_.RemoveAt(path_.Count - 1);
			}
			length_ = path_.Count * InternalUnit;
		}
	}
	/**
	 * 途中で止める
	 */
	public void Interrupt()
	{
		// Keeps the cell being walked towards. Position 2500 keeps points 0..3, so the walk ends
		// at point 3.
		var index = position_ / InternalUnit;
		Chop(index + 1);
	}
}
