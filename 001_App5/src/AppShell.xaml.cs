/*
 * Hosts the app's shell navigation. It registers named routes to page types, binds a view model,
 * and decides how the hardware back button is consumed. It also provides logout, return-to-home
 * and flyout actions. The constructor must run route registration so later navigation by route
 * name resolves. AppTokenManager stores a given token through the same App call that logout uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App5.Views;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace App5
{
    public partial class AppShell : Shell
    {
        /// <summary>
        /// Created in the constructor and set as the BindingContext, so shell bindings read from
        /// this instance.
        /// </summary>
        ViewModels.AppShellViewModel shellViewModel;
        /// <summary>
        /// Returns the live dictionary that RegisterRoutes fills, not a copy.
        /// </summary>
        public Dictionary<string, Type> Routes { get => routes; }
        Dictionary<string, Type> routes = new Dictionary<string, Type>();
        public AppShell()
        {
            InitializeComponent();
            RegisterRoutes();
            shellViewModel = new ViewModels.AppShellViewModel();
            BindingContext = shellViewModel;
            Device.BeginInvokeOnMainThread(() => {

            });
        }

        void RegisterRoutes()
        {
            // Dictionary.Add throws on a repeated key, so every route name here must be unique;
            // repeated page types are fine, as InterestsSearch shows.
            routes.Add("ViewProfile", typeof(UserProfile));
            routes.Add("PostPage", typeof(PostFeedbackPage));
            routes.Add("PostPageData", typeof(PostPage));
            routes.Add("ChatPage", typeof(NewChatPage));
            routes.Add("EditProfile", typeof(EditProfile));
            routes.Add("AddNewPost", typeof(AddNewPopup));
            routes.Add("Points", typeof(PointsPage));
            routes.Add("EditPhotos", typeof(Views.Users.EditUserPhotos));
            routes.Add("UpdateLoginData", typeof(UpdateNamePassword));
            routes.Add("UserPosts", typeof(Views.Users.UserPostsControl));
            routes.Add("UserFollowers", typeof(UserFollowers));
            routes.Add("TopUsers", typeof(TopUsers));
            routes.Add("FeedbackNot", typeof(FeedbackNotifications));
            routes.Add("InterestsSearch", typeof(InterestsSearch));
            routes.Add("AslSearch", typeof(InterestsSearch));
            routes.Add("Convos", typeof(RecentConvos));
            foreach (var r in routes)
            {
                // Global registration lets the Shell navigate to each page by its key string.
                Routing.RegisterRoute(r.Key, r.Value);
            }
        }

        void OnNavigating(object sender, ShellNavigatingEventArgs e)
        {
        }

        void OnNavigated(object sender, ShellNavigatedEventArgs e)
        {
        }

        /// <summary>
        /// Returning true marks the press as handled. The current page gets the first chance to
        /// consume it, then open popups, then the navigation stack; false leaves it to the default
        /// handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Views.PagesInstances.CurrentPage != null) {
                // Exact type comparison, so a subclass of these pages is not matched.
                if (Views.PagesInstances.CurrentPage.GetType() == typeof(NewChatPage))
                {
                    // A true result consumes the press here; false falls through to the popup and
                    // stack checks.
                    if ((Views.PagesInstances.CurrentPage as NewChatPage).CloseInterestsQuestion())
                        return true;
                }
                else if (Views.PagesInstances.CurrentPage.GetType() == typeof(ChatRequests))
                {
                    if ((Views.PagesInstances.CurrentPage as ChatRequests).DeselectAll())
                        return true;
                }
                else if (Views.PagesInstances.CurrentPage.GetType() == typeof(RecentConvos))
                {
                    if ((Views.PagesInstances.CurrentPage as RecentConvos).DeselectAll())
                        return true;
                }
            }
            if (PopupNavigation.Instance.PopupStack.Any()) {
                // Closes every popup, not just the top one, and is not awaited before reporting
                // the press handled.
                PopupNavigation.Instance.PopAllAsync();
                return true;
            }
            // The root page counts as one entry, so only a deeper stack is popped.
            if (this.Navigation.NavigationStack.Count > 1)
            {
                this.Navigation.PopAsync();
                return true;
            }

            return false;
        }



        private void MenuItem_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {
                // Logout clears the stored token, the user identity, the local user table and the
                // saved flags, and closes any SignalR connection. It then replaces the whole shell
                // with RegisterOptions.
                App.StoreFireBaseTokenInPhone(null, false);
                App.CurrentUserName = null;
                App.CurrentUserId = null;
                App.CurrentDb.DeleteData(LocalDB.LocalDBTables.UserLocalInfo);
                Application.Current.Properties["LastTimeTokenUpdated"] = DateTime.MinValue;
                Application.Current.Properties["ProfileUpdated"] = null;
                App.CurrentSignalRClient?.CloseConnection();
                Application.Current.MainPage = new RegisterOptions();
            });
        }

        public void MoveToHome() {
            Device.BeginInvokeOnMainThread(async () => {
                // Pops at most one modal and one pushed page, so a stack of three pages still
                // leaves two.
                if (Application.Current.MainPage.Navigation.ModalStack.Any())
                {
                    await Application.Current.MainPage.Navigation.PopModalAsync();
                }
                if (Application.Current.MainPage.Navigation.NavigationStack.Count > 1) {
                    await Application.Current.MainPage.Navigation.PopAsync();
                }
                // Switches the active shell item to the TapHome tab after the pops finish.
                CurrentItem.CurrentItem = TapHome;
            });
        }

        public void OpenMenu() {
            FlyoutIsPresented = true;
        }
    }

    public static class AppTokenManager {
        public static void RestorePhoneToken(string token) {
            // Passes true where logout passes false with a null token.
            App.StoreFireBaseTokenInPhone(token, true);
        }
    }
}
