/*
 * Handles taps on a view bound to a user search result, opening that user's photo, profile or chat
 * through static App methods. Both handlers read the item from BindingContext, queue their work on
 * the main thread and swallow any exception, so a failed tap ends silently.
 */
using FFImageLoading;
using FFImageLoading.Work;
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class UserContentViewInterests : ContentView
    {
        bool _OptionsOpened = false;

        public UserContentViewInterests()
        {
            InitializeComponent();
        }

        void PostTapped(object sender, EventArgs args)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var Item = this.BindingContext as SearchUsersThreeOptions_Result;
                    if (Item == null)
                        return;

                    var tapGestureRecognizer = args as TappedEventArgs;

                    // The tap's parameter string picks the action. Unknown values do nothing, and
                    // a null parameter or args that are not TappedEventArgs throw into the empty
                    // catch.
                    switch (tapGestureRecognizer.Parameter.ToString())
                    {
                        case "ViewPhoto":
                            App.OpenPhotoViewer(Item.ProfilePic, true);
                            break;
                        case "ViewProfile":
                            // A null Name would throw on Trim and be swallowed, so no profile
                            // opens.
                            await App.OpenUserProfile((Item.Name.Trim()), Item.ID.ToString());
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception)
                {
                }
            });
        }

        void SendMsg_Tapped(object sender, System.EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var Item = this.BindingContext as SearchUsersThreeOptions_Result;
                    // Unlike PostTapped, a missing bound item here warns the user instead of
                    // returning silently.
                    if (Item == null)
                    {
                        await Application.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                        return;
                    }

                    await App.OpenChatPage(Item.ID, Item.Name.Trim(), true);
                }
                catch
                {
                }
            });
        }

    }
}
