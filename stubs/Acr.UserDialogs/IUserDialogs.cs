// Stand-in for Acr.UserDialogs (not served here): the loading dialog; the host's screen shows LoadingTitle (null while hidden).
namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        string LoadingTitle { get; }

        void ShowLoading(string title = null, MaskType? maskType = null);

        void HideLoading();
    }
}
