using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Named notifications between components. An observer registers for a name and is sent the
/// message of that name with a Notification when one is posted; observers that have been
/// destroyed are dropped.
/// </summary>
public class NotificationCenter
{
	public class Notification
	{
		public string name;
		public Component sender;
		public Dictionary<string, object> data;

		public Notification(Component iSender, string iName, Dictionary<string, object> iData)
		{
			sender = iSender;
			name = iName;
			data = iData;
		}
	}

	private static NotificationCenter defaultCenter_;

	public static NotificationCenter DefaultCenter
	{
		get
		{
			if (defaultCenter_ == null)
			{
				defaultCenter_ = new NotificationCenter();
			}
			return defaultCenter_;
		}
	}

	private Dictionary<string, List<Component>> observers_ = new Dictionary<string, List<Component>>();

	public void AddObserver(Component iObserver, string iName)
	{
		List<Component> list;
		if (!observers_.TryGetValue(iName, out list))
		{
			list = new List<Component>();
			observers_.Add(iName, list);
		}
		if (!list.Contains(iObserver))
		{
			list.Add(iObserver);
		}
	}

	public void PostNotification(Component iSender, string iName, Dictionary<string, object> iData = null)
	{
		List<Component> list;
		if (!observers_.TryGetValue(iName, out list))
		{
			return;
		}
		Notification notification = new Notification(iSender, iName, iData);
		// A copy is walked, so an observer may add observers while it is being notified.
		foreach (Component observer in list.ToArray())
		{
			if (observer == null)
			{
				list.Remove(observer);
				continue;
			}
			observer.SendMessage(iName, notification, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Clear()
	{
		observers_.Clear();
	}
}
