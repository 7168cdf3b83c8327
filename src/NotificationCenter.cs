using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lazy singleton that keeps observers by notification name. Posting a name calls each observer's method of that
/// name with the Notification; observers destroyed with their scene are passed over and dropped.
/// </summary>
public class NotificationCenter
{
	private static NotificationCenter m_instance;
	private Dictionary<string, List<Component>> m_observers = new Dictionary<string, List<Component>>();

	private NotificationCenter()
	{}

	public static NotificationCenter Instance
	{
		get
		{
			if(m_instance == null)
			{
				m_instance = new NotificationCenter();
			}

			return m_instance;
		}
	}

	public void AddObserver(Component observer, string name)
	{
		if(!m_observers.ContainsKey(name))
		{
			m_observers[name] = new List<Component>();
		}
		if(!m_observers[name].Contains(observer))
		{
			m_observers[name].Add(observer);
		}
	}

	public void PostNotification(Component aSender, string aName)
	{
		List<Component> observers;
		if(!m_observers.TryGetValue(aName, out observers))
		{
			return;
		}
		observers.RemoveAll(observer => observer == null);

		Notification notification = new Notification(aSender, aName);
		foreach(Component observer in observers.ToArray())
		{
			observer.SendMessage(aName, notification);
		}
	}
}
