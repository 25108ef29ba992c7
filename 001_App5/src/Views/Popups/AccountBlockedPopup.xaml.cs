/*
 * Defines a popup page built on the Rg.Plugins.Popup PopupPage, whose layout comes from compiled
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups {
    [global::Xamarin.Forms.Xaml.XamlCompilation(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AccountBlockedPopup : global::Rg.Plugins.Popup.Pages.PopupPage {
        
        public AccountBlockedPopup() {
            // Builds the XAML-defined layout, so it must run before any element declared there is
            // used.
            InitializeComponent();
        }
    }
}
