/*
 * Sets up a tabbed profile page whose title is the current targeted user's name, and which can
 * swap its first two tabs for new text and mood post pages.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileTabbedPage : TabbedPage
    {
        public ProfileTabbedPage()
        {
            try
            {
                InitializeComponent();
                NavigationPage.SetHasNavigationBar(this, true);
                UnselectedTabColor = Color.LightGray;
                
            }
            catch (Exception)
            {

            }
        }

        private void TabbedPage_CurrentPageChanged(object sender, EventArgs e)
        {
            
        }

        protected override void OnAppearing()
        {
            // The title is set each time the page appears, so a changed
            // App.CurrentTargetedUserName shows on the next appearance.
            Title = App.CurrentTargetedUserName;
        }

        public void ReloadNewPostPage()
        {
            // Both tabs get new page instances, so content from earlier tabs is not kept; the page
            // needs at least two children before this runs.
            Children[0] = new NewTextPost();
            Children[0].IconImageSource = "tab_post.png";
            Children[1] = new NewMoodPost();
            Children[1].IconImageSource = "tab_mood.png";
        }
    }
}
