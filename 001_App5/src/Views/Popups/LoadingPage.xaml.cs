/*
 * Shows a loading popup over a half-transparent white tint that background taps cannot dismiss,
 * and closes the top popup if any is open.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoadingPage : PopupPage {
        public LoadingPage() {
            try {
                this.InitializeComponent();

                BackgroundColor = Color.FromRgba(255, 255, 255, 0.5);
            } catch (Exception e) {
                // ignored
            }
        }

        /// <summary>
        /// Returning false stops a background tap from closing the popup.
        /// </summary>
        protected override bool OnBackgroundClicked() {
            return false;
        }

        public async Task ClosePageAsync() {
            try {
                // Checked first so PopAsync runs only while a popup is open; it pops the topmost
                // one.
                if (PopupNavigation.Instance.PopupStack.Any()) {
                    await PopupNavigation.Instance.PopAsync();
                }
            } catch (Exception e) {
            }
        }
    }
}
