/*
 * Keeps a static pool of deactivated GameObjects matched by name. AddObject parks an object under
 * the /Reuse scene object when one exists. GetObject reactivates and removes the most recently
 * parked match or returns null, and Prepare fills the pool up to a count. Clear destroys every
 * pooled object after emptying any Sprite component's children.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reuse
{
	private static List<GameObject> objects_ = new List<GameObject>();

	private static Transform GetRoot()
	{
		var go = GameObject.Find("/Reuse");
		return (go != null) ?  go.transform : null;
	}

	public static GameObject GetObject(string name)
	{
		GameObject go = null;
		for (int i = objects_.Count - 1; i >= 0; i--)
		{
			go = objects_[i];
			if (go != null && go.name == name)
			{
				go.SetActive(true);
				objects_.RemoveAt(i);
				return go;
			}
		}
		return null;
	}
	public static void AddObject(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		Transform root = GetRoot();
		if (root != null)
		{
			go.transform.parent = root;
		}
		go.SetActive(false);
		objects_.Add(go);
	}
	public static int GetCount(string name)
	{
		int n = 0;
		foreach (GameObject go in objects_)
		{
			if (go != null && go.name == name)
			{
				n++;
			}
		}
		return n;
	}
	public static void Prepare(GameObject prefab, string name, int cnt = 0)
	{
		// The loop ends only if each callback adds its object before InstantiateSync returns,
		// since otherwise GetCount never grows.
		while (GetCount(name) < cnt)
		{
			SWFLoader.InstantiateSync(null, prefab, (bool isSuccess, Object obj) => {
				var go = obj as GameObject;
				go.name = name;
				Reuse.AddObject(go);
			});
		}
	}
	public static void Clear()
	{
		try
		{
			foreach (var go in objects_)
			{
				if (go != null)
				{
					var spr = go.GetComponent<Sprite>();
					if (spr != null)
					{
						spr.RemoveAllChildren();
					}
					GameObject.Destroy(go);
				}
			}
			objects_.Clear();
		}
		catch
		{
		}
	}
}
