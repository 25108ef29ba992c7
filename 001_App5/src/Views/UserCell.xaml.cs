/*
 * Displays one user search result in a list cell: whenever the binding context changes, it clears
 * the profile image, then fills the image source, a six-hour image cache duration and the contacts
 * label from the bound item. Taps are routed through PostTapped by their parameter string.
 */
using FFImageLoading.Forms;
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserCell : ViewCell{
  
        public UserCell()
        {
            try {
                InitializeComponent();
            }
            catch (Exception ex)
            {

            }
        }
  
        private void PostTapped(object sender, EventArgs args)
        {
            try
            {
                if (this.BindingContext is sp_SearchUsersDetails_Result item)
                {

                    // The tap's parameter, turned into a string, picks the branch; any other value
                    // matches neither case and does nothing.
                    switch (
                    (args as TappedEventArgs).Parameter.ToString()){
                        case "ViewPhoto":

                            Device.BeginInvokeOnMainThread(async () =>{ });
                            break;
                        case "ViewProfile":
                            Device.BeginInvokeOnMainThread(async () =>{});
                            break;
                    }
               
                }
            }
            catch (Exception ex)
            {

            }
        }
       private void ViewCell_BindingContextChanged(object sender, EventArgs e)
        {
            try
            {
                // Clearing first means a null or differently typed context leaves the image empty
                // instead of keeping the earlier item's photo.
                this.ImgProfile.Source = null;
                 
                if (this.BindingContext is sp_SearchUsersDetails_Result item)
                {
                    this.ImgProfile.Source = item.ImgName;

                    this.LblContacts.Text = item.UserContacts;
                    this.ImgProfile.CacheDuration = TimeSpan.FromHours(6);
                }
            }
           catch(Exception w)
            {
                Console.WriteLine(w);

            }
        }
    }
}
