// Stand-in for Acr.UserDialogs (not served here): the one dialog instance, whose loading state the host reads.
namespace Acr.UserDialogs
{
    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        public string LoadingTitle { get; private set; }

        public void ShowLoading(string title = null, MaskType? maskType = null)
        {
            LoadingTitle = title ?? "";
        }

        public void HideLoading()
        {
            LoadingTitle = null;
        }
    }
}
