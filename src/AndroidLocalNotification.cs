/*
 * Lazily created single instance that forwards notification requests to the Android notification
 * manager singleton. It keeps its own list of the notification IDs it has scheduled and removes
 * each ID from that list when it is cancelled.
 */
using UnityEngine;

using System.Collections.Generic;

public class AndroidLocalNotification
{
	private static AndroidLocalNotification m_instance;
	private List<int> m_iNotificationID = new List<int>();

	private AndroidLocalNotification()
	{}
	
	public static AndroidLocalNotification Instance
	{
		get 
		{
			if(m_instance == null)
			{
				m_instance = new AndroidLocalNotification();
			}

			return m_instance;
		}
	}
	
	public int ScheduleLocalNotification(string title, string msg, int time)
	{
		// The manager supplies the ID. The local list records each ID only once, even if the
		// manager hands back one it has returned before.
		int iNotificationID = SA_Singleton<AndroidNotificationManager>.instance.ScheduleLocalNotification(title, msg, time);
		if(!m_iNotificationID.Contains(iNotificationID))
		{
			m_iNotificationID.Add(iNotificationID);
		}
		return iNotificationID;
	}
	
	public void CancelLocalNotification(int notificationID)
	{
		SA_Singleton<AndroidNotificationManager>.instance.CancelLocalNotification(notificationID, true);
		if(m_iNotificationID.Contains(notificationID))
		{
			m_iNotificationID.Remove(notificationID);
		}
	}
	
	public void CancelAllNotification()
	{
		// The local list is emptied before the manager cancels everything.
		m_iNotificationID.Clear();
		SA_Singleton<AndroidNotificationManager>.instance.CancelAllLocalNotifications();
	}
}
