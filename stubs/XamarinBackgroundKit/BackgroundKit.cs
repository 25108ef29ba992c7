// Stand-in for XamarinBackgroundKit (not served here): its Android set-up has nothing to do on this host.
namespace XamarinBackgroundKit.Android
{
    public static class BackgroundKit
    {
        public static void Init()
        {
        }
    }
}
