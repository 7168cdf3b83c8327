// Stand-in for the Android Native plug-in: local notifications, kept as pending until they are cancelled.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
    private static int s_lastId = 0;
    private static List<LocalNotificationTemplate> s_pending = new List<LocalNotificationTemplate>();

    // The notifications scheduled and not cancelled, in the order they were scheduled.
    public static ReadOnlyCollection<LocalNotificationTemplate> PendingNotifications
    {
        get { return s_pending.AsReadOnly(); }
    }

    /// <summary>
    /// Nothing fires here: a notification stays pending past its fire date until cancelled, whereas
    /// the plug-in hands it to Android to show at that time.
    /// </summary>
    public int ScheduleLocalNotification(string title, string message, int seconds)
    {
        s_lastId++;
        s_pending.Add(new LocalNotificationTemplate(s_lastId, title, message, DateTime.Now.AddSeconds(seconds)));
        return s_lastId;
    }

    public void CancelLocalNotification(int id, bool clearFromPrefs)
    {
        s_pending.RemoveAll(n => n.id == id);
    }

    public void CancelAllLocalNotifications()
    {
        s_pending.Clear();
    }
}

public class LocalNotificationTemplate
{
    private int m_id;
    private string m_title;
    private string m_message;
    private DateTime m_fireDate;

    public LocalNotificationTemplate(int id, string title, string message, DateTime fireDate)
    {
        m_id = id;
        m_title = title;
        m_message = message;
        m_fireDate = fireDate;
    }

    public int id
    {
        get { return m_id; }
    }

    public string title
    {
        get { return m_title; }
    }

    public string message
    {
        get { return m_message; }
    }

    public DateTime fireDate
    {
        get { return m_fireDate; }
    }
}
