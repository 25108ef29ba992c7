// Stand-in for Acr.UserDialogs (not served here): the mask behind a loading dialog.
namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black
    }
}
