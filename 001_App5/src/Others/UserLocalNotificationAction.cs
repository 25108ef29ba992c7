namespace App5.Others
{
    /// <summary>
    /// The action of a feedback notification (UserLocalNotification.ActionType), numbered as the
    /// server's.
    /// </summary>
    public enum UserLocalNotificationAction
    {
        LikeOrComment = 1,
        LikeComment = 2,
        LikeReply = 3,
        AddReply = 4,
        Follow = 5
    }
}
