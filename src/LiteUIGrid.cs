/*
 * Lays out views supplied by an adapter in a grid inside a clipped UIPanel and recycles them as
 * they scroll far out of view. Reposition discards the existing children and fills lines from item
 * 0 until the clip area is covered. Each Update then replaces children beyond the front margin
 * with the item after lastViewPosition, and children beyond the back margin with the item before
 * frontViewPosition. Both paths share the cell cursor, and every view carries a LiteUIGridUnit
 * holding its item index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LiteUIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical
	}

	public LiteUIGrid.Arrangement arrangement;

	public float cellWidth = 200f;

	public float cellHeight = 200f;

	public bool hideInactive = true;

	public int maxPerLine;

	public bool repositionNow;

	/// <summary>
	/// Number of lines laid out by Reposition. While scrolling back, new views are placed this many
	/// lines behind the cursor.
	/// </summary>
	private int verticalSize = 1;

	private bool mStarted;

	private LiteUIGridAdapter adapter;

	/// <summary>
	/// Cell within the current line for the next placement; verticalPosition is the line index. In
	/// the Horizontal arrangement a line is a row, and in Vertical it is a column.
	/// </summary>
	private int horizonalPosition;

	private int verticalPosition;

	/// <summary>
	/// Adapter indices of the first and last items shown; lastViewPosition is -1 before anything is
	/// placed.
	/// </summary>
	private int frontViewPosition;

	private int lastViewPosition;

	/// <summary>
	/// Direction of the latest recycle. A change of direction resets horizonalPosition to the start
	/// or end of a line.
	/// </summary>
	private bool isScrollUp;

	private void Start()
	{
		this.adapter = base.GetComponent<LiteUIGridAdapter>();
		this.mStarted = true;
	}

	private void Update()
	{
		if (this.repositionNow)
		{
			this.repositionNow = false;
			this.Reposition();
		}
		List<Transform> overFront = new List<Transform>();
		List<Transform> overLast = new List<Transform>();
		for (int i = 0; i < base.transform.childCount; i++)
		{
			Transform child = base.transform.GetChild(i);
			if (this.IsPanelOverFront(child))
			{
				overFront.Add(child);
			}
			else if (this.IsPanelOverLast(child))
			{
				overLast.Add(child);
			}
		}
		// Front-side views are handled by ascending unitId, with views lacking a LiteUIGridUnit
		// first.
		overFront.Sort(new Comparison<Transform>(LiteUIGrid.SortByIdFront));
		for (int j = 0; j < overFront.Count; j++)
		{
			if (this.lastViewPosition + 1 >= this.adapter.GetItemCount())
			{
				continue;
			}
			if (this.isScrollUp)
			{
				this.horizonalPosition = 0;
			}
			this.isScrollUp = false;
			GameObject viewObject = overFront[j].gameObject;
			LiteUIGridUnit liteUIGridUnit;
			if (viewObject.GetComponent<LiteUIGridUnit>())
			{
				liteUIGridUnit = viewObject.GetComponent<LiteUIGridUnit>();
			}
			else
			{
				liteUIGridUnit = viewObject.AddComponent<LiteUIGridUnit>();
			}
			Transform view;
			// The bound rounds the item count down to whole lines: with 10 items and 4 per line it
			// is 8, so items up to 7 pool the departing view before GetView, while 8 and 9 get new
			// views. The modulo needs a non-zero maxPerLine, which Reposition guarantees.
			if (this.lastViewPosition + 1 < this.adapter.GetItemCount() - this.adapter.GetItemCount() % this.maxPerLine)
			{
				this.adapter.PushToPool(overFront[j].gameObject);
				this.frontViewPosition++;
				view = this.adapter.GetView(++this.lastViewPosition);
				view.transform.parent = base.transform;
				liteUIGridUnit.unitId = this.lastViewPosition;
			}
			else
			{
				view = this.adapter.GetView(++this.lastViewPosition);
				if (!view.GetComponent<LiteUIGridUnit>())
				{
					view.gameObject.AddComponent<LiteUIGridUnit>();
				}
				view.transform.parent = base.transform;
				this.adapter.ReScale(view);
				view.GetComponent<LiteUIGridUnit>().unitId = this.lastViewPosition;
			}
			view.localPosition = this.GetPutViewPosition(view.localPosition.z, this.isScrollUp);
			if (++this.horizonalPosition >= this.maxPerLine && this.maxPerLine > 0)
			{
				this.horizonalPosition = 0;
				this.verticalPosition++;
			}
		}
		// Back-side views go from the highest unitId down. Every one must carry a LiteUIGridUnit,
		// since SortByIdBack reads it without a null check.
		overLast.Sort(new Comparison<Transform>(LiteUIGrid.SortByIdBack));
		for (int k = 0; k < overLast.Count; k++)
		{
			if (this.frontViewPosition - 1 < 0)
			{
				continue;
			}
			if (!this.isScrollUp)
			{
				this.horizonalPosition = this.maxPerLine - 1;
			}
			this.isScrollUp = true;
			GameObject viewObject = overLast[k].gameObject;
			LiteUIGridUnit liteUIGridUnit;
			if (viewObject.GetComponent<LiteUIGridUnit>())
			{
				liteUIGridUnit = viewObject.GetComponent<LiteUIGridUnit>();
			}
			else
			{
				liteUIGridUnit = viewObject.AddComponent<LiteUIGridUnit>();
			}
			if (this.lastViewPosition < this.adapter.GetItemCount() - this.adapter.GetItemCount() % this.maxPerLine)
			{
				this.adapter.PushToPool(overLast[k].gameObject);
				this.lastViewPosition--;
				this.frontViewPosition--;
				Transform view = this.adapter.GetView(this.frontViewPosition);
				view.transform.parent = base.transform;
				view.localPosition = this.GetPutViewPosition(view.localPosition.z, this.isScrollUp);
				if (--this.horizonalPosition < 0 && this.maxPerLine > 0)
				{
					this.horizonalPosition = this.maxPerLine - 1;
					this.verticalPosition--;
				}
				liteUIGridUnit.unitId = this.frontViewPosition;
			}
			else
			{
				// A back-side view is destroyed rather than pooled when lastViewPosition is at or
				// past the whole-line bound, and no earlier item is brought in to replace it.
				UnityEngine.Object.Destroy(overLast[k].gameObject);
				this.lastViewPosition--;
				liteUIGridUnit.unitId = this.frontViewPosition;
			}
		}
	}

	public static int SortByName(Transform a, Transform b)
	{
		return string.Compare(a.name, b.name);
	}

	public static int SortByIdBack(Transform a, Transform b)
	{
		return b.GetComponent<LiteUIGridUnit>().unitId - a.GetComponent<LiteUIGridUnit>().unitId;
	}

	/// <summary>
	/// Untagged views sort before tagged ones, and tagged views sort by ascending unitId.
	/// </summary>
	public static int SortByIdFront(Transform a, Transform b)
	{
		if (a.GetComponent<LiteUIGridUnit>() == null && b.GetComponent<LiteUIGridUnit>() == null)
		{
			return 0;
		}
		if (a.GetComponent<LiteUIGridUnit>() != null && b.GetComponent<LiteUIGridUnit>() == null)
		{
			return 1;
		}
		if (a.GetComponent<LiteUIGridUnit>() == null && b.GetComponent<LiteUIGridUnit>() != null)
		{
			return -1;
		}
		return a.GetComponent<LiteUIGridUnit>().unitId - b.GetComponent<LiteUIGridUnit>().unitId;
	}

	/// <summary>
	/// Before Start has run, the request is parked in repositionNow and carried out by the first
	/// Update.
	/// </summary>
	public void Reposition()
	{
		if (!this.mStarted)
		{
			this.repositionNow = true;
			return;
		}
		// A zero maxPerLine becomes 1 and the arrangement flips, so the single-cell lines run the
		// other way.
		if (this.maxPerLine == 0)
		{
			this.maxPerLine = 1;
			this.arrangement = ((this.arrangement != LiteUIGrid.Arrangement.Horizontal) ? LiteUIGrid.Arrangement.Horizontal : LiteUIGrid.Arrangement.Vertical);
		}
		this.horizonalPosition = 0;
		this.verticalPosition = 0;
		this.verticalSize = 1;
		this.frontViewPosition = 0;
		this.lastViewPosition = -1;
		this.isScrollUp = false;
		for (int i = 0; i < base.transform.childCount; i++)
		{
			UnityEngine.Object.Destroy(base.transform.GetChild(i).gameObject);
		}
		for (int j = 0; j < this.adapter.GetItemCount(); j++)
		{
			Transform view = this.adapter.GetView(j);
			LiteUIGridUnit liteUIGridUnit;
			if (view.GetComponent<LiteUIGridUnit>())
			{
				liteUIGridUnit = view.GetComponent<LiteUIGridUnit>();
			}
			else
			{
				liteUIGridUnit = view.gameObject.AddComponent<LiteUIGridUnit>();
			}
			liteUIGridUnit.unitId = j;
			// Filling stops as soon as RepositionViews reports the clip area covered, so only the
			// first few lines of a long list become views.
			if (this.RepositionViews(view))
			{
				break;
			}
		}
		UIDraggablePanel uIDraggablePanel = NGUITools.FindInParents<UIDraggablePanel>(base.gameObject);
		if (uIDraggablePanel != null)
		{
			uIDraggablePanel.UpdateScrollbars(true);
		}
	}

	private bool RepositionViews(Transform view)
	{
		this.lastViewPosition++;
		view.parent = base.gameObject.transform;
		this.adapter.ReScale(view);
		// An inactive view with hideInactive set still advances lastViewPosition but takes no
		// cell.
		if (!NGUITools.GetActive(view.gameObject) && this.hideInactive)
		{
			return false;
		}
		view.localPosition = this.GetPutViewPosition(view.localPosition.z, false);
		if (++this.horizonalPosition >= this.maxPerLine && this.maxPerLine > 0)
		{
			this.horizonalPosition = 0;
			this.verticalPosition++;
			this.verticalSize++;
		}
		// Lines times cell size, divided by 3.6, is compared with the clip width (Vertical) or
		// height (Horizontal). With cellWidth 200 and a clip width of 400, filling stops once
		// verticalPosition reaches 8.
		return (cellWidth * (float)this.verticalPosition / 3.6f > this.GetUIPanel(base.transform).clipRange.z && this.arrangement == LiteUIGrid.Arrangement.Vertical)
			|| (cellHeight * (float)this.verticalPosition / 3.6f > this.GetUIPanel(base.transform).clipRange.w && this.arrangement == LiteUIGrid.Arrangement.Horizontal);
	}

	private bool IsPanelOverLast(Transform child)
	{
		Vector4 clipRange = this.GetUIPanel(base.transform).clipRange;
		Vector3 localPosition = child.localPosition;
		return (this.arrangement != LiteUIGrid.Arrangement.Vertical) ? (localPosition.y < -clipRange.w * 1.8f + clipRange.y) : (localPosition.x > clipRange.z * 1.8f + clipRange.x + this.cellWidth);
	}

	/// <summary>
	/// A child is past the front when, in the Horizontal arrangement, it lies more than 1.8 clip
	/// heights plus one cell height above the clip centre, or, in Vertical, more than 1.8 clip
	/// widths left of it. IsPanelOverLast mirrors this, adding the cell on the Vertical side.
	/// </summary>
	private bool IsPanelOverFront(Transform child)
	{
		Vector4 clipRange = this.GetUIPanel(base.transform).clipRange;
		Vector3 localPosition = child.localPosition;
		return (this.arrangement != LiteUIGrid.Arrangement.Vertical) ? (localPosition.y > clipRange.w * 1.8f + clipRange.y + this.cellHeight) : (localPosition.x < -clipRange.z * 1.8f + clipRange.x);
	}

	private Vector3 GetPutViewPosition(float z, bool isUp)
	{
		int num = (!isUp) ? 0 : this.verticalSize;
		Vector3 result;
		if (this.arrangement == LiteUIGrid.Arrangement.Horizontal)
		{
			result = new Vector3(this.cellWidth * (float)this.horizonalPosition, -this.cellHeight * (float)(this.verticalPosition - num), z);
		}
		else
		{
			result = new Vector3(this.cellWidth * (float)(this.verticalPosition - num), -this.cellHeight * (float)this.horizonalPosition, z);
		}
		return result;
	}

	/// <summary>
	/// Walks up to the nearest UIPanel. With none above, callers dereference null, so the grid must
	/// sit under a UIPanel.
	/// </summary>
	private UIPanel GetUIPanel(Transform transform)
	{
		UIPanel result;
		if (transform.GetComponent<UIPanel>() != null)
		{
			result = transform.GetComponent<UIPanel>();
		}
		else
		{
			if (transform.parent != null)
			{
				result = this.GetUIPanel(transform.parent);
			}
			else
			{
				result = null;
			}
		}
		return result;
	}
}
