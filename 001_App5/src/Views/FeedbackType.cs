namespace App5.Views
{
    /// <summary>
    /// A feedback on a post, numbered as the server's feedback actions.
    /// </summary>
    public enum FeedbackType
    {
        Like = 1,
        Hug = 2,
        Comment = 3
    }
}
