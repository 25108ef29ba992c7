using Xamarin.Forms;

namespace App5.Pages
{
    /// <summary>
    /// The survey page that MenuGlowne's "Ankieta" tile opens.
    /// </summary>
    public class Ankieta : ContentPage
    {
        public Ankieta()
        {
            Title = "Ankieta";
        }
    }
}
