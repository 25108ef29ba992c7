namespace App5.Views
{
    /// <summary>
    /// The kind of an activity (sp_GetLastActivities_Result.NotType), numbered as the server's.
    /// </summary>
    public enum NotificationType
    {
        POST = 1,
        Message = 2,
        FOLLOW = 3,
        Comment = 5,
        ReplayComment = 6
    }
}
