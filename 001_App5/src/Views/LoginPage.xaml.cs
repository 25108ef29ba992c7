/*
 * Implements the login screen, where the user must pass a captcha before the entered credentials
 * are sent to the "users/Login" endpoint. The login click checks that both fields are filled,
 * stores the credentials in the options field and opens a captcha popup; the popup's passed event
 * then posts those stored credentials. The reply message picks a branch. Failure branches clear
 * saved user data, hide the loading indicator and show an alert. On success the user's identity
 * goes into App-wide state and the local database, then the app switches to VerifyPage, and a
 * deactivated account can be reactivated after the user confirms.
 */
using App5.ViewModelOperations;
using App5.Views.Popups;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        /// <summary>
        /// Set by BtnLogin_Clicked before the captcha popup opens and read by
        /// CaptchaPopup_CaptchaIsPassed, so the captcha handler always posts the credentials from
        /// the latest click; each click replaces it.
        /// </summary>
        CredentialOptions options;
        public LoginPage()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }

        private void LytRegisterTab_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Replaces the whole main page instead of pushing one, so there is no back stack
                // leading to this page.
                App.Current.MainPage = new RegisterPage();
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            Device.BeginInvokeOnMainThread(async () =>
            {
                // Each await finishes before the next starts, so the logo animates in first and
                // the main layout follows.
                await ViewAnimations.FadeAnimY(Logo);
                await ViewAnimations.FadeAnimY(lytMain);
            });
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true tells the platform the press was handled, so the back button swaps in
            // RegisterOptions rather than running the default back behaviour.
            App.Current.MainPage = new RegisterOptions();
            return true;
        }

        private void BtnLogin_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Whitespace-only input counts as empty, and returning here means no popup
                    // opens and options keeps its previous value.
                    if(string.IsNullOrWhiteSpace(txtPassword.Text) || string.IsNullOrWhiteSpace(txtUsername.Text))
                    {
                        await DisplayAlert("Error!", "You should enter username and password", "OK");
                        return;
                    }

                    // Stored untrimmed; only App.CurrentUserName is trimmed later, on success.
                    options = new CredentialOptions { username = txtUsername.Text, password = txtPassword.Text };

                    CaptchaPopup c = new CaptchaPopup();
                    // Each click creates a new popup with its own subscription, so the login
                    // request runs once for each captcha that is passed.
                    c.CaptchaIsPassed += CaptchaPopup_CaptchaIsPassed;
                    await PopupNavigation.Instance.PushAsync(c);
                }
                catch (Exception)
                {
                    // This method never shows the loading indicator, so hiding it here only resets
                    // whatever state it was in.
                    App.ClearUserSavedData();
                    indLoading.IsVisible = false;
                    await DisplayAlert("Process Failed!!", "Please try again later.", "Ok");
                }
            });
        }

        private void CaptchaPopup_CaptchaIsPassed()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    indLoading.IsVisible = true;

                    var result = await LanberaApiClient.Instance.PostRequest<CredentialOptions, LoginResult>("users/Login", options, false);
                    // A null reply is handled like a generic failure: alert, clear saved data and
                    // hide the indicator.
                    if (result == null)
                    {
                        await DisplayAlert("Process Failed!!", "Please try again later.", "Ok");
                        App.ClearUserSavedData();
                        indLoading.IsVisible = false;
                    }
                    else
                    {
                        switch (result.message)
                        {
                                case LoginMessages.ConnectionIssue:
                                    App.ClearUserSavedData();
                                    indLoading.IsVisible = false;
                                    await DisplayAlert("Process Failed!!", "There's connection issue, try again later.", "Ok");
                                    break;

                                case LoginMessages.incorrect_credentials:
                                    App.ClearUserSavedData();
                                    indLoading.IsVisible = false;
                                    await DisplayAlert("Process Failed!!", "You entered wrong credentials.", "Ok");
                                    break;

                                case LoginMessages.Blocked:
                                     App.ClearUserSavedData();
                                     indLoading.IsVisible = false;
                                     await DisplayAlert("Process Failed!!", "Your account is blocked", "Ok");
                                     break;

                                case LoginMessages.Success:

                                    // CurrentUserName is trimmed while
                                    // CurrentAndroidOptions.UserName keeps the raw text box value,
                                    // and JoinDate is set to the local time of this login.
                                    App.CurrentUserName = txtUsername.Text.Trim();
                                    App.CurrentUserId = result.UserId;
                                    App.CurrentAndroidOptions.UserName = txtUsername.Text;
                                    App.CurrentAndroidOptions.UserId = result.UserId;
                                    App.CurrentAndroidOptions.Password = txtPassword.Text;
                                    App.CurrentAndroidOptions.UserImg = result.UserImg;
                                    App.CurrentAndroidOptions.Msgs = result.UnreadMsgs;
                                    App.CurrentAndroidOptions.UpdatedProfile = result.ProfileUpdated;
                                    App.CurrentAndroidOptions.JoinDate = DateTime.Now;
                                    // Saves the user info only after every field above has been
                                    // set, so the stored record holds this login's complete data.
                                    App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                                    // If result.UserId can't be turned into a Guid, the
                                    // constructor throws and the outer catch runs, after the user
                                    // info has already been saved.
                                    App.CurrentSearchFilters = new SearchFilters { LastActiveTime = null, OnlyFemale = false, OnlyMale = false, WithPic = false, SearchType = SearchType.NewestUsers, UserId = new Guid(result.UserId), SearchId = "1" };


                                    App.UpdateFirebaseToken();
                                    // Awaited, so points are updated before the SignalR client and
                                    // before the move to VerifyPage.
                                    await App.UpdatePoints();
                                    (Xamarin.Forms.Application.Current as App).UpdateSignalRClient();

                                    App.Current.MainPage = new VerifyPage();
                                    break;

                                case LoginMessages.Deactivated:
                                    // Asks through App.Current.MainPage, which is this page while
                                    // login is shown; "Yes" returns true.
                                    var answer = await App.Current.MainPage.DisplayAlert("Error!", "This account has been deactivated. Do you want to reactivate it?", "Yes", "No");
                                    if(answer)
                                    {
                                        // A true result means reactivation succeeded, and the code
                                        // then follows much the same steps as the Success branch.
                                        var LoginDone = await UsersOperations.Instance.ReactivateUser(result.UserId);
                                        if(LoginDone)
                                        {
                                            App.CurrentUserName = txtUsername.Text.Trim();
                                            App.CurrentUserId = result.UserId;
                                            App.CurrentAndroidOptions.UserName = txtUsername.Text;
                                            App.CurrentAndroidOptions.UserId = result.UserId;
                                            App.CurrentAndroidOptions.Password = txtPassword.Text;
                                            // Unlike the Success branch, the profile flag and
                                            // unread count are reset, UserImg and JoinDate are
                                            // left as they were, and UpdateFirebaseToken runs
                                            // before the search filters are built.
                                            App.CurrentAndroidOptions.UpdatedProfile = false;
                                            App.CurrentAndroidOptions.Msgs = 0;
                                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                                            App.UpdateFirebaseToken();

                                            // Builds the Guid from App.CurrentUserId, which was
                                            // set from result.UserId a few lines above.
                                            App.CurrentSearchFilters = new SearchFilters { LastActiveTime = null, OnlyFemale = false, OnlyMale = false, WithPic = false, SearchType = SearchType.NewestUsers, UserId = new Guid(App.CurrentUserId), SearchId = "1" };

                                            await App.UpdatePoints();
                                            (Xamarin.Forms.Application.Current as App).UpdateSignalRClient();

                                            App.Current.MainPage = new VerifyPage();
                                        }
                                        else
                                        {
                                            App.ClearUserSavedData();
                                            indLoading.IsVisible = false;
                                            await DisplayAlert("Process Failed!!", "Please try again later.", "Ok");
                                        }
                                    }
                                    else
                                    {
                                        // Declining the reactivation clears the data and stays on
                                        // this page without showing an alert.
                                        App.ClearUserSavedData();
                                        indLoading.IsVisible = false;
                                    }
                                    break;
                        }

                    }
                }
                catch
                {
                    // Unlike the other failure paths, this catch hides the indicator and alerts
                    // but does not clear saved user data, so anything saved before the exception
                    // stays stored.
                    indLoading.IsVisible = false;
                    await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                }
            });
        }
    }
}
