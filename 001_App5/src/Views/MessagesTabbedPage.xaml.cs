/*
 * A tab container that marks its TabNot tab with a "*" badge when App publishes "Feedback" or
 * "Messages" through MessagingCenter. It listens for these only while visible: it subscribes in
 * OnAppearing and unsubscribes in OnDisappearing. Moving to any tab other than the first clears
 * the badge. ReloadMessages swaps the first tab for a fresh RecentConvos page.
 */
using App5.Views.Chat;
using FFImageLoading.Forms;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesTabbedPage : TabbedPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MessagesTabbedPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            UnselectedTabColor = Color.LightGray;
        }

        /// <summary>
        /// Page appearing
        /// </summary>
        protected override void OnAppearing()
        {
            // Each subscription is removed in OnDisappearing, so the page never holds more than
            // one live subscription per message.
            MessagingCenter.Subscribe<App, String>(this, "Feedback", (sender, arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The message argument is ignored; "*" shows that something new arrived
                    // without giving a count.
                    TabNot.SetValue(Plugin.Badge.Abstractions.TabBadge.BadgeTextProperty, "*");
                });
            });

            MessagingCenter.Subscribe<App, String>(this, "Messages", (sender, arg) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    TabNot.SetValue(Plugin.Badge.Abstractions.TabBadge.BadgeTextProperty, "*");
                });
            });
        }

        /// <summary>
        /// Page disappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<App, String>(this, "Feedback");
            MessagingCenter.Unsubscribe<App, String>(this, "Messages");
        }

        /// <summary>
        /// Back button pressed
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            // Returning true after the pop keeps the platform from handling the back press again.
            if (Navigation.NavigationStack.Count > 1)
            {
                Navigation.PopAsync();
                return true;
            }

            // Returning false leaves the back press to the platform when nothing can be popped.
            return false;
        }

        /// <summary>
        /// Current page changed
        /// </summary>
        private void TabbedPage_CurrentPageChanged(object sender, EventArgs e)
        {
        }

        public void ReloadMessages()
        {
            // The new page has no icon, so the tab icon has to be set again right after the swap.
            this.Children[0] = new RecentConvos();
            this.Children[0].IconImageSource = "conversation.png";
        }

        protected override void OnCurrentPageChanged()
        {
            // A page missing from Children gives an index of -1, which also clears the badge; only
            // the first tab keeps it.
            if (Children.IndexOf(this.CurrentPage) != 0)
                TabNot.SetValue(Plugin.Badge.Abstractions.TabBadge.BadgeTextProperty, "");
        }
    }
}
