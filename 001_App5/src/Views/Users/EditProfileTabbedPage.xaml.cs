/*
 * Builds a tabbed page titled "My Profile" with light-gray unselected tabs, then sets the title
 * again each time the page appears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditProfileTabbedPage : TabbedPage
    {
        public EditProfileTabbedPage()
        {
            try
            {
                InitializeComponent();
                Title = "My Profile";
                UnselectedTabColor = Color.LightGray;
            }
            catch (Exception ex)
            {
            }
        }

        protected override void OnAppearing()
        {
            // Any title changed after construction is reset here whenever the page shows.
            this.Title = "My Profile";
        }
    }
}
