/*
 * Shows a profile's shared likes as a bindable list and hides itself when the profile or its likes
 * list is null or empty; the parameterless constructor only builds the layout.
 */
using SharedModel;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileInterests : ContentView
    {
        public ProfileInterests()
        {
            InitializeComponent();
        }

        public ProfileInterests(UserProfileEntity userProfile)
        {
            InitializeComponent();

            try
            {
                if (userProfile != null && userProfile.CommonLikes != null && userProfile.CommonLikes.Any())
                {
                    for (var i = 0; i < userProfile.CommonLikes.Count; i++)
                    {
                        var interest = userProfile.CommonLikes[i];
                        // Rewrites the caller's list in place with new entries whose names have
                        // each "##" cut to "#", so "C##" becomes "C#"; the ID is copied unchanged.
                        userProfile.CommonLikes[i] = new UserCommonLike() { ID = interest.ID, Name = interest.Name.Replace("##", "#") };
                    }

                    // Binding happens after the rewrite, so the rows show the cleaned names.
                    BindableLayout.SetItemsSource(ListInterests, userProfile.CommonLikes);
                }
                else IsVisible = false;


            }
            catch (Exception)
            {
            }
        }

        private void ViewInterest_Tapped(object sender, EventArgs e)
        {
        }
    }
}
