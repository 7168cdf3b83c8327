/*
 * Keeps its object alive across scene loads and holds the sound-name and key constants that
 * notification callers pass in. GetNextDateForDay works out the delivery time for a weekly
 * reminder on a chosen weekday.
 */
using System;
using UnityEngine;

public class CustomLocalNotificationManager : MonoBehaviour {
    public const string SND_NO_SOUND = "no_sound";
    public const string SND_DEFAULT_OS_SOUND = "default_os_sound";
    public const string SND_MADHOP_NOTIFICATION_SOUND = "madhop_notification_sound";

    public const string NotificationKey_1DAY_ALERT = "day1";
    public const string NotificationKey_3DAY_ALERT = "day3";
    public const string NotificationKey_7DAY_ALERT = "day7";
    public const string NotificationKey_FREE_GIFT = "free_gift_notification";

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    void Start() {
        Invoke("SearchForFiredNotification", 0.05f);
    }

    /// <summary>
    /// The optional parameters default to no sound, no badge and the "noimage" launch image.
    /// </summary>
    public static void ScheduleLocalNotification(string id, string message, DateTime deliveryTime,
                                                 string soundName = SND_NO_SOUND, int badgeNumber = 0,
                                                 string launchImageName = "noimage", bool hasAction = true) {
    }

    public static void RemoveNotification(string id) {
    }

    void OnApplicationPause(bool paused) {
    }

    void SearchForFiredNotification() {
    }

    void ReceivedNewLocalNotification() {
    }

    void RemoveNotifications() {
    }

    /// <summary>
    /// Returns the next date strictly after startDate that falls on desiredDay, at 08:00. Example:
    /// starting on a Wednesday and asking for Friday gives Friday, two days later. Starting on a
    /// Monday and asking for Monday gives the Monday a week later, because the same day is skipped
    /// first.
    /// </summary>
    public static DateTime GetNextDateForDay(DateTime startDate, DayOfWeek desiredDay) {
        if (startDate.DayOfWeek == desiredDay)
            startDate = startDate.AddDays(1);

        DateTime nextDateForDay = startDate;
        while (nextDateForDay.DayOfWeek != desiredDay)
            nextDateForDay = nextDateForDay.AddDays(1);

        // Date drops the time of day, so the result is always 08:00 whatever time startDate held.
        nextDateForDay = nextDateForDay.Date.Add(new TimeSpan(8, 0, 0));

        return nextDateForDay;
    }
}
