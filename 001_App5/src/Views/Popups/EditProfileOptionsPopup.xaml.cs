/*
 * Popup page offering account actions: tapping FrameDelete deactivates the account after a
 * confirmation, tapping FrameViewProfile logs out, and tapping FrameUploadPhoto opens the
 * EditPhotos route. The constructor wires one tap recognizer per frame, and each handler runs on
 * the main thread because it shows alerts, swaps Application.Current.MainPage or navigates the
 * shell. Deactivation and logout clear the same session state before replacing the main page: the
 * stored Firebase token, the App user fields, the UserLocalInfo table, two application properties
 * and the SignalR connection. Every path that leaves the popup ends with ClosePage, which pops
 * only when the popup stack is non-empty.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Linq;
using Xamarin.Essentials;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using SharedModel;
using FFImageLoading;
using App5.LocalDB;
using FFImageLoading.Transformations;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditProfileOptionsPopup : PopupPage
    {
        public EditProfileOptionsPopup()
        {
            try
            {
                // InitializeComponent must run first so FrameDelete, FrameViewProfile and
                // FrameUploadPhoto exist before recognizers are added to them.
                InitializeComponent();

                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                    #region AccountDeletion
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        var result = await DisplayAlert("Warning!",
                                "Are you sure you want to deactivate your account? All your conversations, photos, and posts will be deleted permanently.",
                                "Yes", "No");

                        // DisplayAlert returns true for Yes and false for No, so answering No ends
                        // the handler with nothing changed.
                        if (result)
                        {
                            // Local state is cleared only when DeactivateUser returns true; a
                            // false result shows the error alert below and leaves the user signed
                            // in.
                            var deactivated = await UsersOperations.Instance.DeactivateUser(App.CurrentUserId);

                            if (deactivated)
                            {
                                await DisplayAlert("Done!", "Your account has been deactivated.", "OK");

                                //Clear Fire Base and start sending a new token next time!
                                App.StoreFireBaseTokenInPhone(null, false);

                                //Remove All Info of current user!
                                App.CurrentUserName = null;
                                App.CurrentUserId = null;

                                //Delete the current user local info
                                App.CurrentDb.DeleteData(LocalDBTables.UserLocalInfo);
                                // DateTime.MinValue makes the stored timestamp earlier than any
                                // real update time.
                                Application.Current.Properties["LastTimeTokenUpdated"] = DateTime.MinValue;
                                Application.Current.Properties["ProfileUpdated"] = null;

                                //Close the Signal R Connection
                                App.CurrentSignalRClient.CloseConnection();

                                //Then Direct the user to the register Page.  
                                Application.Current.MainPage = new Xamarin.Forms.NavigationPage(new RegisterPage());

                                // The popup is popped only after MainPage is replaced;
                                // deactivation lands on a NavigationPage wrapping RegisterPage,
                                // while logout shows RegisterOptions directly.
                                await ClosePage();
                            }

                            else
                            {

                                await DisplayAlert("Error!", "An error occurred, please try again later.", "OK");
                            }
                        }
                    });
                    #endregion
                };
                FrameDelete.GestureRecognizers.Add(tapGestureRecognizer);

                // A fresh recognizer is created for each frame; reassigning the variable does not
                // detach the one already added to FrameDelete.
                tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                    // Logout asks for no confirmation and makes no UsersOperations call; it only
                    // runs the same local reset as a successful deactivation.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        #region Logout
                        //Clear Fire Base and start sending a new token next time!
                        App.StoreFireBaseTokenInPhone(null, false);

                        //Remove All Info of current user!
                        App.CurrentUserName = null;
                        App.CurrentUserId = null;

                        //Delete the current user local info
                        App.CurrentDb.DeleteData(LocalDBTables.UserLocalInfo);
                        Application.Current.Properties["LastTimeTokenUpdated"] = DateTime.MinValue;
                        Application.Current.Properties["ProfileUpdated"] = null;

                        //Close the Signal R Connection
                        App.CurrentSignalRClient.CloseConnection();

                        //Then Direct the user to the register Page.  
                        Application.Current.MainPage = new RegisterOptions();

                        await ClosePage();
                        #endregion
                    });


                };
                // The logout handler above is the one attached to FrameViewProfile.
                FrameViewProfile.GestureRecognizers.Add(tapGestureRecognizer);

                tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (s, e) =>
                {

                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Shell navigation to the EditPhotos route is awaited first, and the popup
                        // is closed only after that navigation completes.
                        await Shell.Current.GoToAsync("EditPhotos");
                        await ClosePage();

                    });



                };
                FrameUploadPhoto.GestureRecognizers.Add(tapGestureRecognizer);
            }
            catch (Exception ex)
            {
            }
        }

        #region ConvoDeletedEvents
        public delegate void ConvoDeleted(bool status);
        public event ConvoDeleted OnConvoDeleted;
        #endregion

        #region UserFlagged
        public delegate void UserFlagged(bool status);
        public event UserFlagged UserIsFlagged;
        #endregion

        #region UserBlocked
        public delegate void UserBlocked(bool status);
        public event UserBlocked UserIsBlocked;
        #endregion

        #region UserRecommend
        public delegate void UserRecommended(bool status);
        public event UserRecommended UserIsRecommended;
        #endregion
        string _videoLink, _videoThumbnail;

        private void DeleteConversation()
        {
            _ = Task.Run(async () =>
            {
            });
        }

        private void BlockUser()
        {
            _ = Task.Run(async () =>
            {
            });
        }

        public async Task ClosePage()
        {
            try
            {
                // Checking PopupStack.Any() avoids calling PopAsync when no popup is open, and any
                // exception from PopAsync is caught, so awaiting callers always continue.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch
            {
            }
        }
    }
}
