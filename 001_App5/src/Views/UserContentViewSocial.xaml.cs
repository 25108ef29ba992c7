/*
 * Handles taps on a user card whose binding context is a SearchUsersThreeOptions_Result. The tap
 * parameter chooses between opening the profile picture in the photo viewer and opening the user's
 * profile, and a separate tap opens a chat with that user. Both handlers run their work on the
 * main thread inside a try block that ends them silently on any exception.
 */
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserContentViewSocial : ContentView
    {
        public UserContentViewSocial()
        {
            InitializeComponent();
        }

        bool _OptionsOpened = false;

        void PostTapped(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var item = BindingContext as SearchUsersThreeOptions_Result;
                    if (item == null)
                        return;

                    // If args is not a TappedEventArgs or has no parameter, this line throws and
                    // the catch ends the tap with no action.
                    var parm = (args as TappedEventArgs).Parameter.ToString();
                    // Any parameter other than these two values falls through and does nothing.
                    if (parm == "ViewPhoto")
                    {
                        App.OpenPhotoViewer(item.ProfilePic, true);
                        return;
                    }
                    else if (parm == "ViewProfile")
                    {
                        // The profile call takes the user ID as a string.
                        await App.OpenUserProfile(item.Name.Trim(), item.ID.ToString());

                        return;
                    }
                }
                catch (Exception)
                {

                }
            });
        }

        private void SendMsg_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {

                    var item = BindingContext as SearchUsersThreeOptions_Result;
                    // Unlike the post tap, a missing binding context is reported to the user here.
                    if (item == null)
                    {
                        await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }

                    await App.OpenChatPage(item.ID, item.Name.Trim(), true);
                }
                catch
                {
                }
            });
        }

    }
}
