/*
 * Shows a popup of actions for the chat that is open: view the other user's profile, delete the
 * conversation, or block that user. Each tap handler runs on the main thread. It acts only when
 * the app's current page is a NewChatPage, and it reads the target user's name and id from that
 * page. After a delete or block succeeds, the popup is closed first and then the chat page is
 * popped from the main navigation stack. Events are declared for conversation deletion and for
 * flag, block and recommendation status changes.
 */
using FFImageLoading;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ChatOptionsPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        #region Fields
        string _videoLink;
        string _videoThumbnail;
        #endregion
        #region Delegates
        public delegate void ConvoDeleted();
        public event ConvoDeleted OnConvoDeleted;
        public delegate void UserFlagged(bool status);

        public event UserFlagged UserIsFlagged;
        public delegate void UserBlocked(bool status);

        public event UserBlocked UserIsBlocked;
        public delegate void UserRecommended(bool status);

        public event UserRecommended UserIsRecommended;
        #endregion
        #region Constructors
        public ChatOptionsPopup()
        {
            try
            {
                InitializeComponent();
            }
            catch
            {

            }
            
            
		}
        #endregion
        #region Private Methods
        private void BlockUser()
        {
            
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Pops the top entry of the global popup stack only when the stack is non-empty, so
        /// calling it with no popup showing does nothing. It removes whatever popup is on top, not
        /// specifically this instance, and any exception from PopAsync is caught here.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {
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
                try
                {
                    // The check uses GetType equality, so it passes only for a NewChatPage itself
                    // and not for a subclass of it. Any other page, or none, leaves the tap with
                    // no effect.
                    if (PagesInstances.CurrentPage == null || PagesInstances.CurrentPage.GetType() != typeof(NewChatPage)) return;
                    // The popup is dismissed before the profile is opened.
                    await ClosePage();                   
                    await App.OpenUserProfile(
                        ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserName,
                        ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId);
                }
                catch
                {

                }
                
            });
        }

        private void TapDelete_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (PagesInstances.CurrentPage == null || PagesInstances.CurrentPage.GetType() != typeof(NewChatPage)) return;                   

                    // DisplayAlert yields true only when the user picks "Yes"; "No" ends the
                    // handler with nothing changed.
                    if (await DisplayAlert("Warning!", "Are you sure you want to delete this conversation?", "Yes", "No"))
                    {
                        // The arguments go target user id first, then current user id. BlockUser
                        // below takes them in the opposite order.
                        if (await App5.ViewModelOperations.UsersOperations.Instance.
                            DeleteConversation(((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId, App.CurrentUserId))
                        {
                            await ClosePage();
                            // The first pop goes through the popup navigator and this one through
                            // the main page's stack, so together they leave the chat page
                            // entirely.
                            await Application.Current.MainPage.Navigation.PopAsync();
                        }
                        else
                        {
                            await DisplayAlert("Error!", "Process failed please try again ", "OK");
                        }
                    }
                }
                catch (Exception)
                {

                }
            });
        }

        private void TapBlock_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (PagesInstances.CurrentPage == null || PagesInstances.CurrentPage.GetType() != typeof(NewChatPage)) return;
                if (await DisplayAlert("Warning!", "Are you sure you want to block " +
                    ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserName + "?", "Yes", "No"))
                {
                    if (await ViewModelOperations.UsersOperations.Instance.BlockUser(App.CurrentUserId,
                        ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId))
                    {
                        await ClosePage();
                        await Application.Current.MainPage.Navigation.PopAsync();
                    }
                    else
                    {
                        // On a false result the popup stays open, so the user can tap Block again.
                        await DisplayAlert("Error!", "Process failed please try again ", "OK");
                    }
                }
                return;
            });
        }

        #endregion
    }
}
