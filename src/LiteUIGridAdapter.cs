/*
 * Base class that a LiteUIGrid calls for item count and views. It keeps a last-in-first-out pool
 * of GameObjects that holds each object at most once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class LiteUIGridAdapter : MonoBehaviour
{
	private List<GameObject> pool = new List<GameObject>();

	public virtual void ReScale(Transform view)
	{
		// Multiplies the view's scale component-wise by the nearest ancestor UIRoot's scale. With
		// no UIRoot above, FindUIRoot returns null and this throws.
		view.transform.localScale = new Vector3(view.transform.localScale.x * this.FindUIRoot(base.transform).localScale.x, view.transform.localScale.y * this.FindUIRoot(base.transform).localScale.y, view.transform.localScale.z * this.FindUIRoot(base.transform).localScale.z);
	}

	public void PushToPool(GameObject view)
	{
		if (this.pool.Contains(view))
		{
			return;
		}
		this.pool.Add(view);
	}

	public GameObject PopFromPool()
	{
		GameObject result;
		if (this.PoolIsEmpty())
		{
			result = null;
		}
		else
		{
			GameObject gameObject = this.pool[this.pool.Count - 1];
			this.pool.Remove(gameObject);
			result = gameObject;
		}
		return result;
	}

	public bool PoolIsEmpty()
	{
		return this.pool.Count == 0;
	}

	public void ReloadItems()
	{
		this.pool.Clear();
		// Clearing the pool and flagging the LiteUIGrid on this same GameObject makes the grid
		// rebuild on its next Update.
		base.GetComponent<LiteUIGrid>().repositionNow = true;
	}

	protected Transform FindUIRoot(Transform t)
	{
		Transform result;
		if (t.GetComponent<UIRoot>() != null)
		{
			result = t;
		}
		else
		{
			if (t.parent != null)
			{
				result = this.FindUIRoot(t.parent);
			}
			else
			{
				result = null;
			}
		}
		return result;
	}

	public abstract Transform GetView(int position);

	public abstract int GetItemCount();
}
