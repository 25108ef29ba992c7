/*
 * Checks the current user's verification status with the server every time the page appears, and
 * routes the user by the returned AuthStatus. A missing account clears saved user data and shows
 * an alert. Unverified, missing-email, invalid-code and try-later states open a shared popup
 * seeded with the response. Verified states replace the main page with AppShell, and a ban is
 * persisted before a blocked popup shows. AuthResponse is the shape the request is read into.
 */
using App5.ViewModelOperations;
using App5.Views.Popups;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VerifyPage : ContentPage
    {
        public VerifyPage()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {

            }

        }
      


        protected override void OnAppearing()
        {
            // The request and navigation run as an async lambda on the main thread, so OnAppearing
            // returns before the status arrives; any exception ends the handler without a message.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var authResponse = await LanberaApiClient.Instance.GetRequest<AuthResponse>
                        ($"adminauth/CehckIfVerifiedWithEmail?userid={App.CurrentUserId}");

                    var status = authResponse.AuthStatus;
                    switch (status)
                    {
                        case AuthStatus.NotFound:
                            App.ClearUserSavedData();
                            await DisplayAlert("Process Failed!", "Your account doesn't exist, please login again", "Ok");

                            break;
                        case AuthStatus.NotEmailVerified:
                        case AuthStatus.HasNoEmail:
                        case AuthStatus.InvalidCode:
                        case AuthStatus.TryLater:

                           // The popup is created once and kept in PagesInstances, so later
                           // appearances reuse it; Initiate runs before the push so it shows the
                           // latest response.
                           if (PagesInstances.FirebaseAuthPopup == null)
                                PagesInstances.FirebaseAuthPopup = new FirebaseAuthPopup();

                            PagesInstances.FirebaseAuthPopup.Initiate(authResponse);
                            await PopupNavigation.Instance.PushAsync(PagesInstances.FirebaseAuthPopup, true);

                            break;


                        case AuthStatus.EmailVerified:
                        case AuthStatus.AlreadyVerified:
                            Application.Current.MainPage = new AppShell();

                            break;
                        case AuthStatus.Banned:
                            // The banned flag is written after saved user data is cleared, and the
                            // DeviceLocalInfo table is then saved so the ban outlives a restart.
                            App.ClearUserSavedData();
                            App.CurrentDeviceOptions.IsBanned = true;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.DeviceLocalInfo);
                            try
                            {
                                await PopupNavigation.Instance.PushAsync(new AccountBlockedPopup(), true);
                            }
                            catch { }

                            break;
                        default:
                            await DisplayAlert("Error Occured!", "Please try again later.", "Ok");

                            break;
                    }
                }
                catch
                {
                }

            });

        }

        private void LoginButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new LoginPage();
            });
        }

        /// <summary>
        /// Returning true consumes the hardware back press, so this page can only be left through
        /// navigation the code performs.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return true;
        }
    }

    public class AuthResponse
    {
        public string Email { get; set; }
        public string Message { get; set; }
        public AuthStatus AuthStatus { get; set; }
    }
}
