using Xamarin.Forms;

namespace App5
{
    /// <summary>
    /// RootPage's side menu: the list of MenuListData's entries.
    /// </summary>
    public class MenuPage : ContentPage
    {
        public ListView Menu;

        public MenuPage()
        {
            Title = "Menu";
            BackgroundColor = Color.FromHex("126374");
            Menu = new MenuListView();
            Content = new StackLayout { Children = { Menu } };
        }
    }
}
