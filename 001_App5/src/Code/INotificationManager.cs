namespace App5.Code
{
    /// <summary>
    /// The platform's notifications; the Android head registers its implementation with
    /// DependencyService.
    /// </summary>
    public interface INotificationManager
    {
        void Initialize();
        int ScheduleNotification(NotificationEventArgs notification);
        void ReceiveNotification(NotificationEventArgs notification);
        void ClearAll();
        void UpdateToken();
    }
}
