/*
 * Shows the login screen and completes sign-in once its view model raises LoginDone. The handler
 * stores the user name and id on App and sets default home search filters built from that id. It
 * then calls App.UpdateFirebaseToken and replaces the app's main page with a navigation page
 * around MainTabbedPage.
 */
using App5.ViewModels;
using App5.Views.PagesV2;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Login : BaseView
    {
        public Login()
        {
            try
            {
                InitializeComponent();

                var page = new LoginViewModel();

                NavigationPage.SetHasNavigationBar(this, false);

                // The handler is attached before the view model becomes the binding context, so a
                // completed login always reaches this page.
                page.LoginDone += LoginContext_LoginDone;

                BindingContext = page;
            }
            catch (Exception)
            {
            }
        }

        protected override bool OnBackButtonPressed()
        {
            // Only pages pushed above the root are popped; the root itself falls through to the
            // modal check.
            if (Navigation.NavigationStack.Count > 1)
            {
                Navigation.PopAsync();
                return true;
            }

            if (Navigation.ModalStack.Any())
            {
                Navigation.PopModalAsync();
                return true;
            }

            return base.OnBackButtonPressed();
        }

        private void LoginContext_LoginDone(string username, string userId)
        {
            // The handler changes App state and MainPage, so the work is queued onto the UI
            // thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                App.CurrentUserName = username.Trim();
                App.CurrentUserId = userId;
                // new Guid throws a FormatException unless userId is in a GUID format.
                App.CurrentSearchFilters = new SharedModel.SearchFilters()
                {
                    LastUserNo = 0,
                    OnlyFemale = false,
                    OnlyMale = false,
                    WithPic = true,
                    SearchType = SharedModel.SearchType.Home,
                    UserId = new Guid(App.CurrentUserId),
                    SearchId = "1"
                };

                App.UpdateFirebaseToken();

                // Replacing MainPage discards the login page, so Back cannot return to it.
                Application.Current.MainPage = new NavigationPage(new MainTabbedPage());
            });
        }
    }
}
