/*
 * Handles taps on a view bound to a SearchUsersThreeOptions_Result user: one handler opens the
 * profile photo or the profile, chosen by the tap's command parameter, and the other opens a chat
 * with that user. Both run on the main thread and swallow any exception.
 */
using App5.Views;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserContentViewTop : ContentView
    {
        bool _OptionsOpened;
        public UserContentViewTop()
        {
            InitializeComponent();
        }

        private void PostTapped(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (!(BindingContext is SearchUsersThreeOptions_Result user)) return;

                    // An args value that is not TappedEventArgs throws here and is swallowed by
                    // the catch; parameters other than the two cases fall through the switch and
                    // do nothing.
                    var parameter = ((TappedEventArgs)args).Parameter.ToString();
                    switch (parameter)
                    {
                        case "ViewPhoto":
                            App.OpenPhotoViewer(user.ProfilePic, true);
                            break;
                        case "ViewProfile":
                            // The name is trimmed and the ID is passed as a string.
                            await App.OpenUserProfile(user.Name.Trim(), user.ID.ToString());
                            break;
                    }
                }
                catch (Exception)
                {
                    // ignored
                }
            });
        }

        private void SendMsg_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Unlike PostTapped, a missing or wrongly typed binding context shows an alert
                    // instead of returning silently.
                    if (!(BindingContext is SearchUsersThreeOptions_Result user))
                    {
                        await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }
                    await App.OpenChatPage(user.ID, user.Name.Trim(), true);
                }
                catch 
                {
                    // ignored
                }
            });
        }
    }
}
