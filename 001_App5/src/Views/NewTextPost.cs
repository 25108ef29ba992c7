namespace App5.Views
{
    /// <summary>
    /// The "write something" tab of the older add-post pages: the post editor.
    /// </summary>
    public class NewTextPost : AddNewPopup
    {
    }
}
