using App5.Views.Users;
using App5.Views.Chat;
using App5.Views.Popups;

using Xamarin.Essentials;
using Rg.Plugins.Popup.Services;

using Plugin.Badge.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.PagesV2
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainTabbedPage : TabbedPage
    {
        public MainTabbedPage()
        {
            InitializeComponent();
            this.BindingContext = App.CurrentContentViewModel; // FOR USE FROM BINDINGCONTEXT OF CHILDREN TABS
            NavigationPage.SetHasNavigationBar(this, true);


            //UPDATING THE CURRENT PAGE INSTANCES!
            PagesInstances.CurrentMainPage = this;

            // MESSAGES CENTER SUBSCRIPTION: MESSAGE INCOMING = RELOAD MESSAGES TAB
            MessagingCenter.Subscribe<App, string>(this, "Messages", (arg1, arg2) =>
            {
                Device.BeginInvokeOnMainThread(() => {

                    // Goes through the shared instance rather than this page, so the reload hits
                    // whichever main page is current. The call is already inside a main-thread
                    // block, and ReloadMessages queues its own main-thread work as well.
                    PagesInstances.CurrentMainPage.ReloadMessages(false, true);

                });
            });


            // MESSAGES CENTER SUBSCRIPTION: RECEIVED FEEDBACK = DISPLAY = FOR THE USER A LITTLE ICON NOTIFICATION
            MessagingCenter.Subscribe<App, string>(this, "Feedback", (arg1, arg2) =>
            {
                Device.BeginInvokeOnMainThread(() => {

                    // Only the Notifications tab gets the badge; the payload string is ignored.
                    TabNot.SetValue(TabBadge.BadgeTextProperty, "*");
                });
            });


        }


        /////////////////////////////////////////////////////////////////////////////////////////
        ///TAB NAVIGATION
        ///

        protected override void OnCurrentPageChanged()
        {
            //REMOVING BADGES
            var currentIndex = Children.IndexOf(CurrentPage);
            // A badge is cleared only when its tab is not selected, so one raised while the user
            // is on that tab stays until they leave it.
            if (currentIndex != 0)
            {
                //REMOVE BADGE
                TabHome.SetValue(TabBadge.BadgeTextProperty, "");
            }

            if (currentIndex != 1)
            {
                // After a reload, Children[1] is the live messages page, not TabMsgs. Since the
                // page always has four tabs, this branch always takes Children[1].
                if (Children.Count > 3)
                    Children[1].SetValue(TabBadge.BadgeTextProperty, "");
                else
                    TabMsgs.SetValue(TabBadge.BadgeTextProperty, "");
            }




            switch (currentIndex)
            {
                case 0:
                    Title = "Recent Posts";
                    break;
                case 1:
                    Title = "Messages";
                    // The selected messages tab also clears its badge, which the branch above
                    // leaves untouched for index 1.
                    Children[1].SetValue(TabBadge.BadgeTextProperty, "");
                    break;
                case 2:
                    Title = "Notifications";
                    break;
                case 3:
                    Title = "Search Users";
                    Device.BeginInvokeOnMainThread(() => {
                        // Every switch to the Search tab shows an interstitial ad through the
                        // platform service.
                        DependencyService.Get<App5.CustomControls.IAdInterstitial>().ShowFullPageAd();
                    });
                    break;


            }



        }
        /////////////////////////////////////////////////////////////////////////////////////////


        public void RedirectedToSearchUsers()
        {
            // Replaces the search page with a new instance, so its earlier state is dropped. The
            // icon has to be set again because the XAML attributes only applied to the old page.
            Children[3] = new SearchUsers();
            Children[3].IconImageSource = "bar_search.png";
            this.CurrentPage = Children[3];
        }
        public void RedirectedToMessages()
        {
            // Selects the tab by SelectedItem, unlike the other redirects, which set CurrentPage.
            this.SelectedItem = this.Children[1];
        }
        public void RedirectedToPosts()
        {
            this.CurrentPage = Children[0];
        }


        public void ReturnToFirstTab()
        {


            // Skips the switch when Home is already showing, so the tab-change logic does not run
            // again.
            if (Children.IndexOf(CurrentPage) != 0)
            {
                this.RedirectedToPosts();
            }

        }



        /// <summary>
        /// THESE ARE 2 NICE METHODS FOR A DYNAMIC DISPLAY OF A NOTIFICATION ICON, WHEN A MESSAGE OR A FEEDBACK ARRIVES AT UI VIA MESSAGECENTER SUBSCRIPTION
        /// </summary>
        public void DisplayNewMessageIcon()
        {
            Device.BeginInvokeOnMainThread(() => {
                // Sets the badge on TabMsgs, which stops matching the visible tab once
                // ReloadMessages has replaced Children[1].
                TabMsgs.SetValue(TabBadge.BadgeTextProperty, "*");
            });
         
        }

        //FROM CHATDETAILS AND RECENTPOSTS AND SEARCHUSERS TO BE ABLE TO ACCESS FROM ANYWHERE TO MODIFY SUCH ITEM
        public void DisplayNewHomeIcon()
        {
            // Callers have to be on the main thread, because unlike DisplayNewMessageIcon this
            // does not marshal.
            TabHome.SetValue(TabBadge.BadgeTextProperty, "*");
        }


       
        /// <summary>
        /// SOME PAGE EVENTS: ONAPPEARING AND ONDISAPPEARING
        /// </summary>
        protected override void OnAppearing()
        {


        }

        protected override void OnDisappearing()
        {


        }




        /// <summary>
        /// PROFILE ICON IN THE NAVIGATION BAR PRESSED = GOTO EDITPROFILE PAGE
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbarProfile_Activated(object sender, System.EventArgs e)
        {
            Navigation.PushAsync(new EditProfileTabbedPage());
        }



        /// <summary>
        /// MOOD ICON IN THE NAVIGATION BAR PRESSED = GOTO POPUP TODAY MOOD VIEW
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TbarMood_Activated(object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => {
                PopupNavigation.Instance.PushAsync(new TodayMoodPage());
            });
        }



        /// <summary>
        /// WHEN A MESSAGE NOTIFICATION = NEW MESSAGE RECEIVED (CALLED FROM THE MESSAGECENTER SUBSCRIPTION AT MAINTABBED PAGE LEVEL)
        /// </summary>
        public void ReloadMessages(bool withRedirect, bool withNotify)
        {
     
            Device.BeginInvokeOnMainThread(() => {

                // Swaps in a fresh RecentConvos for the NavigationPage declared in XAML. After
                // this, TabMsgs no longer points at the page on screen, so badge code has to go
                // through Children[1].
                Children[1] = new RecentConvos(); 
                Children[1].IconImageSource = "mail.png";
                // The title is set again because the new page does not inherit the tab label from
                // the one it replaces.
                Children[1].Title = "Messages";

                if (withRedirect) { this.CurrentPage = Children[1]; }
                if (withNotify) {  Children[1].SetValue(TabBadge.BadgeTextProperty, "*"); }
          
            
            });
        }

    }




}
