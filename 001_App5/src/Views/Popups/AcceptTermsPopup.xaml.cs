/*
 * Shows a terms prompt as a popup over a dimmed screen. Tapping the link opens the terms page in
 * the device's external handler. The button removes the topmost popup from Rg.Plugins.Popup's
 * stack.
 */
using System;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcceptTermsPopup : PopupPage
    {
        public AcceptTermsPopup()
        {
            try
            {
                InitializeComponent();
                // Black at 70% alpha darkens the page underneath while leaving it visible.
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.7);
            }
            catch (Exception)
            {
            }
        }

        public async Task ClosePage()
        {
            await App.HidePopup();
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(
            async () =>
            {
                await Launcher.OpenAsync(new Uri("http://terms.example/terms-of-service.html"));
            }
        );
        }

        private void btnLogin_Clicked(object sender, EventArgs e)
        {
            // PopAsync(true) animates removal of whichever popup is currently on top, marshalled
            // onto the UI thread.
            Device.BeginInvokeOnMainThread(
                async () => await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true)
            );
        }
    }
}
