using Xamarin.Forms;

namespace App5.Pages
{
    /// <summary>
    /// The directions page of the side menu's "Dojazd" entry.
    /// </summary>
    public class PiatkowyDojazd : ContentPage
    {
        public PiatkowyDojazd()
        {
            Title = "Dojazd";
        }
    }
}
