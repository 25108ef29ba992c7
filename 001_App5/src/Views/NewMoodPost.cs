namespace App5.Views
{
    /// <summary>
    /// The "share your mood" tab of the older add-post pages: the post editor, which also takes
    /// a mood.
    /// </summary>
    public class NewMoodPost : AddNewPopup
    {
    }
}
