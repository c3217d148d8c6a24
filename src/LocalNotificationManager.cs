/*
 * Schedules and cancels local notifications through AndroidNotificationManager, keeping a list
 * that pairs each platform notification id with the game's notification type and id. Scheduling
 * looks up a title and text key pair by type, localizes both, fills the text's placeholder and
 * records the platform id it gets back. Cancelling removes the first matching record and cancels
 * it on the platform. If the list is empty, it is first rebuilt from the platform's pending
 * notifications, and those records carry only the platform id.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using me.load.unity;

public class LocalNotificationManager : MonoBehaviour
{
    public static LocalNotificationManager Instance;

    /// <summary>
    /// 86,400 seconds in a day; the week value works out to 604,800.
    /// </summary>
    private readonly int m_OneDayTime = 60 * 60 * 24;
    private readonly int m_OneWeekTime = 60 * 60 * 24 * 7;

    private List<LocalNotificationData> m_PendingNotofications = new List<LocalNotificationData>();
    /// <summary>
    /// The row index is the NotificationTypes value cast to int, column 0 holds the title key and
    /// column 1 the text key. With eight rows, any value outside 0–7 throws
    /// IndexOutOfRangeException.
    /// </summary>
    private string[,] m_NotificationKeys =
        {
            {"OneDayTitle", "OneDayText"}, {"OneWeekTitle", "OneWeekText"},
            {"EndBuildingConstructionTitle", "EndBuildingConstructionText"}, {"EndBuildingUpgradingTitle", "EndBuildingUpgradingText"},  {"EndShipConstructionTitle", "EndShipConstructionText"}, {"EndShipUpgradingTitle", "EndShipUpgradingText"}, {"EndShipReparingTitle", "EndShipReparingText"},
            {"EndPassiveSkillUpgradeTitle", "EndPassiveSkillUpgradeText"}
        };

    public int OneDayTime { get { return m_OneDayTime; } }
    public int OneWeekTime { get { return m_OneWeekTime; } }

    void Awake()
    {
        // The last instance to wake becomes Instance, and DontDestroyOnLoad keeps it and its
        // pending list across scene loads.
        Instance = this;
		DontDestroyOnLoad(this);
    }

    public void ScheduleVisitNotification(NotificationTypes notificationType, int time)
    {
        // Visit notifications pass no text argument and use id -1, the same id that records
        // rebuilt from the platform carry.
        SerializeNotificationData(notificationType, null, -1, time);
    }

    ///* Local Notification */
    void SerializeNotificationData(NotificationTypes notificationType, string type, int id, int time)
    {
        string title = LocalizationManager.GetText(m_NotificationKeys[(int)notificationType, 0]);
        // The localized text is a format string whose {0} receives type; a null type formats as an
        // empty string.
        string text = string.Format(LocalizationManager.GetText(m_NotificationKeys[(int)notificationType, 1]), type);

        ScheduleLocalNotification(notificationType, title, text, id, time);
    }

    void ScheduleLocalNotification(NotificationTypes type, string title, string text, int id, int time)
    {
        int notificationID = AndroidNotificationManager.instance.ScheduleLocalNotification(title, text, time);
        // Keeping the game id next to the platform id lets CancelLocalNotification find this
        // notification later.
        m_PendingNotofications.Add(new LocalNotificationData(type, notificationID, id));
    }

    public void CancelNotification(NotificationTypes notificationType, int id)
    {
        if(m_PendingNotofications.Count == 0)
        {
            // An empty list, as at startup, is refilled from the platform's pending notifications
            // before searching.
            SeLocalNotificationData();
        }

        CancelLocalNotification(notificationType, id);
    }

    void CancelLocalNotification(NotificationTypes type, int id)
    {
        // Only the first entry with a matching id and type is cancelled; a rebuilt entry, whose
        // type is None, matches any type. Breaking right after Remove stops enumeration of the
        // changed list.
        foreach (LocalNotificationData data in m_PendingNotofications)
        {
            // Rebuilt records keep ID -1, so they match only when id is -1; for example,
            // CancelNotification(OneDay, -1) after a rebuild cancels the first reloaded
            // notification.
            if (data.ID == id && (data.Type == type || data.Type == NotificationTypes.None))
            {
                AndroidNotificationManager.instance.CancelLocalNotification(data.NotificationID, true);
                m_PendingNotofications.Remove(data);
                break;
            }
        }
    }

    //// InitializeNotification ////
    public void SeLocalNotificationData()
    {
        //// Clear list ////
        if (m_PendingNotofications.Count > 0)
            m_PendingNotofications.Clear();

        //// Set data ////
        List<LocalNotificationTemplate> pendingNotofications = AndroidNotificationManager.instance.LoadPendingNotifications(false);
            
        foreach (LocalNotificationTemplate template in pendingNotofications)
        {
            m_PendingNotofications.Add(new LocalNotificationData(template));
        }
    }
}

public class LocalNotificationData
{
    public int NotificationID;
    public NotificationTypes Type = NotificationTypes.None;
    public int ID = -1;

    public LocalNotificationData(LocalNotificationTemplate template)
    {
        NotificationID = template.id;
    }

    public LocalNotificationData(NotificationTypes type, int notificationID, int id)
    {
        Type = type;
        NotificationID = notificationID;
        ID = id;
    }
}
