/// <summary>
/// Values are the rows of LocalNotificationManager.m_NotificationKeys; None is outside them.
/// </summary>
public enum NotificationTypes
{
    None = -1,
    OneDay = 0,
    OneWeek = 1
}
