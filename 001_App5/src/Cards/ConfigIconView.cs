using Xamarin.Forms;

namespace Cards
{
    /// <summary>
    /// The card's settings icon.
    /// </summary>
    public class ConfigIconView : ContentView
    {
        public ConfigIconView()
        {
            Content = new Image { Source = "icon_config.png", WidthRequest = 20, HeightRequest = 20 };
        }
    }
}
