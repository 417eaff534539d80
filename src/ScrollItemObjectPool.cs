/*
 * Keeps a list of inactive copies of itemObject parented under this object. Start fills the list
 * to reserveCount so that scroll lists can reuse the copies by index, and deactiveAll switches
 * them all off again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScrollItemObjectPool : MonoBehaviour
{

	public GameObject itemObject;

	public List<GameObject> objectList;

	private int cnt;

	public int reserveCount = 100;
	void Start()
	{
		reserveObject(reserveCount);
	}

	void Update()
	{
	}

	/// <summary>
	/// Returns null while itemObject is unset; otherwise n must be a valid index into objectList.
	/// </summary>
	public GameObject getObject(int n)
	{
		if(itemObject == null)
		{
			return null;
		}
		else
		{
			return objectList[n];
		}
	}

	/// <summary>
	/// Returns a fresh copy that is not added to objectList and not parented here.
	/// </summary>
	public GameObject getInstantiatedObject()
	{
		return (GameObject)Instantiate(itemObject);
	}

	/// <summary>
	/// Only tops the list up, so with 40 items in the list and n 100 it makes 60 more. cnt keeps
	/// counting across calls, so the eighth copy made is named Item_0007.
	/// </summary>
	public void reserveObject(int n)
	{
		if(itemObject == null)
		{
			return;
		}

		if(objectList.Count < n) {
			for(int i = n - objectList.Count; i > 0; i--)
			{
				GameObject go = (GameObject)Instantiate(itemObject);
				go.transform.parent = gameObject.transform;
				go.name = "Item_" + string.Format("{0:D4}", cnt);
				go.SetActive(false);
				objectList.Add(go);
				cnt++;
			}
		}
	}
	/// <summary>
	/// Items that carry ScrollItemObjectPoolItem get their deactive hook before the object itself
	/// is deactivated.
	/// </summary>
	public void deactiveAll()
	{
		for(int i = 0; i < objectList.Count; i++)
		{
			GameObject obj = objectList[i];
			ScrollItemObjectPoolItem item = obj.GetComponent<ScrollItemObjectPoolItem>();
			if(item != null)
			{
				item.deactive();
			}
			obj.SetActive(false);
		}
	}

	public void destroyAll()
	{
		for(int i = 0; i < objectList.Count; i++)
		{
		}

	}
}
