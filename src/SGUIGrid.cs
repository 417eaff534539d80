/*
 * Lays out children in cells of cellWidth by cellHeight, row by row (Horizontal) or column by
 * column (Vertical), wrapping after maxPerLine items when it is positive. It then refreshes
 * scrollbars on any UIDraggablePanel above it. Calls before Start set repositionNow instead, and
 * Update performs the layout later. With sorted, children are first ordered by descending name.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SGUIGrid : MonoBehaviour 
{
	public delegate int MySort(Transform a, Transform b);
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}
	
	public Arrangement arrangement;
	public float cellWidth = 200;
	public float cellHeight = 200;
	public int maxPerLine = 0;
	public bool repositionNow = false;
	public bool hideInactive = true;
	public bool sorted = false;
	private bool mStarted = false;
	public MySort sort;
	
	public GameObject prefab;
	
	void Start ()
	{
		mStarted = true;
		Reposition();
		sort = SortByName;
	}
	
	void Update ()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}
	
	static public int SortByName (Transform a, Transform b) 
	{ 
		// Negating the comparison gives descending order, e.g. "b" before "a".
		return -string.Compare(a.name, b.name);
	}
	
	public void Reposition ()
	{
		if (!mStarted)
		{
			repositionNow = true;
		}
		else
		{
			Transform myTrans = transform;
			int x = 0, y = 0;
			
			if (sorted)
			{
				List<Transform> list = new List<Transform>();
					
				for (int i = 0; i < myTrans.childCount; ++i)
				{
					Transform t = myTrans.GetChild(i);
					if (t)
					{
						// With hideInactive, inactive children never enter the sorted list.
						if (!hideInactive || NGUITools.GetActive(t.gameObject))
							list.Add(t);
					}
				}
				
				list.Sort(SortByName);
				
				for (int i = 0, imax = list.Count; i < imax; ++i)
				{
					Transform t = list[i];
					
					if (!NGUITools.GetActive(t.gameObject) && hideInactive)
						continue;
					
					Vector3 pos = t.localPosition;
					
					// Rows go down with negative y. For example, with maxPerLine 3 and 200-unit
					// cells, the 4th item lands at (0,-200) when Horizontal and (200,0) when
					// Vertical.
					t.localPosition = (arrangement == Arrangement.Horizontal) ?
						new Vector3(cellWidth * x, -cellHeight * y, pos.z):
						new Vector3(cellWidth * y, -cellHeight * x, pos.z);
					
					// maxPerLine 0 never wraps, so every item stays on a single line.
					if (++x >= maxPerLine && maxPerLine > 0)
					{
						x = 0;
						++y;
					}
				}
			}
			else
			{
				for (int i = 0; i < myTrans.childCount; ++i)
				{
					Transform t = myTrans.GetChild(i);
					
					if (!NGUITools.GetActive(t.gameObject) && hideInactive)
						continue;
					
					Vector3 pos = t.localPosition;
						
					t.localPosition = (arrangement == Arrangement.Horizontal) ?
						new Vector3(cellWidth * x, -cellHeight * y, pos.z):
						new Vector3(cellWidth * y, -cellHeight * x, pos.z);
					
					if (++x >= maxPerLine && maxPerLine > 0)
					{
						x = 0;
						++y;
					}
				}
			}
			
			// Lets a parent draggable panel resize its scrollbars to the new content.
			UIDraggablePanel	drag		= NGUITools.FindInParents<UIDraggablePanel>(gameObject);
			if(drag != null)
			{
				drag.UpdateScrollbars(true);
			}
		}
	}
	
	/// <summary>
	/// Index counts inactive children too, so it can differ from an item's place in the layout.
	/// </summary>
	public int GetIndex(GameObject gameObj) 
	{
		if(gameObj == null)
			return -1;
		
		Transform trans = transform;
		
		for (int i = 0, imax = trans.childCount; i < imax; ++i)
		{
			Transform	child		= trans.GetChild(i);
			if(child.gameObject == gameObj)
			{
				return i;
			}
		}
		
		return -1;
	}
	
	/// <summary>
	/// Instantiates prefab as a child and lays the grid out again; before Start, that layout is
	/// deferred to Update.
	/// </summary>
	public GameObject AddItem()
	{
		GameObject			copy		= NGUITools.AddChild(gameObject, prefab);
		Reposition();
		
		return copy;
	}
}
