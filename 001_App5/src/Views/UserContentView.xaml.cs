/*
 * Handles taps on a user entry bound to a SearchUsersThreeOptions_Result. A tap parameter chooses
 * between viewing the profile photo and opening the profile, and a separate handler opens a chat
 * with that user. Both handlers queue their work on the main thread and swallow any exception.
 */
using FFImageLoading;
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserContentView : ContentView
    {
        bool _OptionsOpened = false;
        public UserContentView()
        {
            InitializeComponent();
        }

        void PostTapped(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () => {
                try
                {
                    SearchUsersThreeOptions_Result user = this.BindingContext as SearchUsersThreeOptions_Result;
                    if (user == null)
                        return;

                    // The tap's CommandParameter selects the action, and a tag other than
                    // ViewPhoto or ViewProfile does nothing.
                    string Tag = (args as TappedEventArgs).Parameter.ToString();

                    if (Tag == "ViewPhoto")
                    {
                        App.OpenPhotoViewer(user.ProfilePic, true);
                    }
                    else if (Tag == "ViewProfile")
                    {
                        // The name is trimmed and the ID is passed as text, while OpenChatPage
                        // below takes the ID as it is.
                        await App.OpenUserProfile(user.Name.Trim(), user.ID.ToString());
                    }

                }
                catch (Exception)
                {
                }
            });
        }

        void SendMsg_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () => {
                try
                {
                    SearchUsersThreeOptions_Result user = this.BindingContext as SearchUsersThreeOptions_Result;
                    // Unlike PostTapped, a missing bound user is reported with an alert before
                    // returning.
                    if (user == null)
                    {
                        await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }

                    await App.OpenChatPage(user.ID, user.Name.Trim(), true);
                }
                catch
                {
                }
            });
        }
    }
}
