// Stand-in for Xamarin.Essentials (not usable here): what is to be shared.
namespace Xamarin.Essentials
{
    public class ShareTextRequest
    {
        public string Uri { get; set; }

        public string Subject { get; set; }

        public string Title { get; set; }
    }
}
