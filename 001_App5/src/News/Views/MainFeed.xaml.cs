/*
 * Code-behind for a feed page that hides the Shell navigation bar, binds to the view model's
 * static Instance and offers a command that scrolls the tab strip toward the current tab.
 */
using App5.News.Models;
using App5.News.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.News.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainFeed : ContentPage
    {
        public System.Windows.Input.ICommand ScrollListCommand { get; set; }
        public MainFeed()
        {
            InitializeComponent();
            Shell.SetNavBarIsVisible(this, false);
         
            BindingContext = MainFeedViewModel.Instance;

            ScrollListCommand = new Command(() =>
            {
                // The scroll touches UI elements, so it is queued on the main thread.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    var viewModel = BindingContext as MainFeedViewModel;

                    int index = viewModel.TabItems.IndexOf(viewModel.CurrentTab);

                    // The horizontal offset is 60 per tab index: index 2 scrolls to 120. A
                    // CurrentTab missing from TabItems gives index -1, so the offset is -60.
                    await scrollView.ScrollToAsync(60 * index, scrollView.ContentSize.Width - scrollView.Width, true);
                });
            });
        }


        async void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var item = e.Item as TrendItem;
        }
    }
}
