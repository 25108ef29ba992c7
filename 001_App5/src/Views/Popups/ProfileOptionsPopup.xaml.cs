/*
 * Shows a popup of actions on another user: opening their profile, deleting the conversation with
 * them, and reporting and blocking them. The profile and delete handlers read the target user from
 * the current page and do nothing unless that page is a NewChatPage. The report handler instead
 * uses the id and name passed to the constructor. Each tap handler runs its work on the main
 * thread and closes the popup through ClosePage where it needs to.
 */
using App5.ViewModelOperations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    // Learn more about making custom code visible in the Xamarin.Forms previewer
    // by visiting https://aka.ms/xamarinforms-previewer
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileOptionsPopup : PopupPage
    {

        // events
        public delegate void ConvoDeleted();
        public event ConvoDeleted OnConvoDeleted;

        public delegate void UserFlagged(bool status);
        public event UserFlagged UserIsFlagged;

        public delegate void UserBlocked(bool status);
        public event UserBlocked UserIsBlocked;

        public delegate void UserRecommended(bool status);
        public event UserRecommended UserIsRecommended;

        private string userId;
        private string userName;
        public ProfileOptionsPopup()
        {
            try
            {
                InitializeComponent();

            }
            catch
            {

            }

        }

        /// <summary>
        /// Stores the id and name that only the report handler uses. With the parameterless
        /// constructor both stay null.
        /// </summary>
        public ProfileOptionsPopup(string userid, string username)
        {
            try
            {
                InitializeComponent();

                userId = userid;

                userName = username;
            }
            catch
            {

            }

        }



        private void BlockUser()
        {




        }

        /// <summary>
        /// Pops whatever popup is on top of the global popup stack. The Any check keeps PopAsync
        /// from running on an empty stack, and any error is discarded.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {
                //closed the page
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch
            {

            }
        }

        private void TapProfile_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (PagesInstances.CurrentPage == null)
                {
                    return;
                }

                // Only NewChatPage exposes the targeted user. The exact type comparison also
                // rejects subclasses of NewChatPage.
                if (PagesInstances.CurrentPage.GetType() != typeof(NewChatPage))
                {
                    return;
                }

                // Closes the popup before navigating so it does not stay over the opened profile.
                await ClosePage();

                //open Other User Profile
                await App.OpenUserProfile(((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserName, ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId);


            });
        }

        private void TapDelete_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (PagesInstances.CurrentPage == null)
                {
                    return;
                }

                if (PagesInstances.CurrentPage.GetType() != typeof(NewChatPage))
                {
                    return;
                }

                if (await DisplayAlert("Warning!", "Are you sure you want to delete this conversation?", "Yes", "No"))
                {

                    // Deletes the conversation between the targeted user and the current user. On
                    // success it pops the popup first and then the chat page beneath it from
                    // MainPage's navigation stack.
                    if (await UsersOperations.Instance.DeleteConversation(((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId, App.CurrentUserId))
                    {
                        await ClosePage();
                        await Xamarin.Forms.Application.Current.MainPage.Navigation.PopAsync();
                    }
                    else
                    {
                        await DisplayAlert("Error!", "Process failed please try again ", "OK");
                    }





                }




            });
        }

        private void TapBlock_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {


                // Asks for confirmation with the name given to the constructor. Choosing No leaves
                // everything unchanged.
                if (await DisplayAlert("Warning!", "Are you sure you want to Report " + userName + "?", "Yes", "No"))
                {
                        // Blocking happens before the report request and regardless of its reply.
                        await UsersOperations.Instance.BlockUser(App.CurrentUserId, userId);

                        // Reports the user through the API, sending the user id and the phone id
                        // in the query string.
                        string result = await LanberaApiClient.Instance.GetRequest<string>("Posts/FlagPost?userId=" + userId + "&phoneId=" + App.CurrentAndroidOptions.PhoneID, false);

                        //okay
                        if (result == "0")
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");

                        }else if (result == "1")
                        {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Done!", "This user has been reported and blocked!", "OK");
                        }else if (result == "2")
                            {
                            await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "You have already reported this user.", "OK");

                    }



                }

                }
                catch
                {

                }

            });
        }
    }
}
