/*
 * Lets the signed-in user replace their username and password (plus an optional email), then signs
 * in again with the new values. The button handler checks the inputs and posts them to the update
 * endpoint. It then branches on the integer code it gets back. Code 1 hands off to
 * LoginAutomatically, which posts a login request and, when the server reports Success, copies the
 * result into App-wide state and the local database before making VerifyPage the root page. Every
 * other code, and any exception, ends in an alert on this page.
 */
using System;
using System.Linq;

using Newtonsoft.Json;
using Xamarin.CommunityToolkit.Effects;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using App5.LocalDB;
using App5.ViewModelOperations;
using SharedModel;
using App5.Views;
using System.Text.RegularExpressions;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class UpdateNamePassword : ContentPage
	{

        public UpdateNamePassword()
		{
            try
            {
                InitializeComponent();
                NavigationPage.SetHasNavigationBar(this, false);
                // Prefills the field with the current name, which is also sent later as OldName so
                // the server can find the account being renamed.
                txtUsername.Text = App.CurrentUserName;
            }
            catch (Exception)
            {
            }
        }

        private void btnLogin_Clicked(object sender, EventArgs e)
        {

            UpdateUserData();
        }



        /// <summary>
        /// Runs its work on the main thread because it reads the entry fields and shows alerts. The
        /// checks run in order: name pattern, then password match, then emptiness. So a null or
        /// empty username gets the "not valid" alert, and two empty password fields pass the match
        /// check but stop at the emptiness check.
        /// </summary>
        private void UpdateUserData()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (!IsUserNameAllowed(txtUsername.Text))
                    {
                        await DisplayAlert("Error!", "Username is not valid. It should start with letter and contain only English characters, numbers, or '_'", "OK");
                        return;
                    }
                    if (txtPassword.Text != txtPasswordConfirm.Text)
                    {
                        await DisplayAlert("Error!", "Password and Confirmation doesn't match", "OK");
                        return;
                    }
                    if (String.IsNullOrWhiteSpace(txtPassword.Text) || string.IsNullOrWhiteSpace(txtUsername.Text))
                    {
                        await DisplayAlert("Error!", "You should enter username and password", "OK");
                        return;
                    }

                    // On success the indicator is hidden in LoginAutomatically, after its login call
                    // returns; otherwise it is hidden here.
                    indLoading.IsVisible = true;

                    var options = new UserProfileEntity()
                    {
                        OldName = App.CurrentUserName,
                        Name = txtUsername.Text,
                        Password = txtPassword.Text,
                        PhoneId = App.CurrentAndroidOptions.PhoneID,
                        DeviceName = AppHelper.GetDeviceName(),
                        Email = txtEmail.Text ?? string.Empty,
                    };
                    // The endpoint answers with an int code that the switch below maps to a
                    // message: 1 success, 0 failure, 2 blocked, -1 name taken, anything else
                    // treated as failure.
                    var updaterResult = await LanberaApiClient.Instance.PostRequest<UserProfileEntity, int>("Anon/UpdateLoginData", options, false);
                    if (updaterResult != 1)
                        indLoading.IsVisible = false;

                    switch (updaterResult)
                    {
                        case 1:
                            // Not awaited; LoginAutomatically queues its own main-thread work and
                            // returns at once.
                            LoginAutomatically();
                            break;
                        case 0:
                            await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                            break;
                        case 2:
                            await DisplayAlert("Action Blocked!!", "You're restricted from creating new account.", "OK");
                            break;
                        case -1:
                            await DisplayAlert("Name Taken!!", "This name is already taken, Pick another name.", "OK");
                            break;
                        default:
                            await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                            break;
                    }

                }
                catch (Exception)
                {
                    // Reached if the request or an alert throws, so the indicator must be hidden
                    // here as well.
                    indLoading.IsVisible = false;
                    await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                }


            });
        }

        /// <summary>
        /// Signs in with the values just saved. If the response is null, only the indicator is
        /// hidden and the page stays as it is. A message other than Success writes a failure notice
        /// into the result labels instead of showing an alert.
        /// </summary>
        private void LoginAutomatically()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var options = new CredentialOptions()
                {
                    username = txtUsername.Text,
                    password = txtPassword.Text,
                    phoneId = App.CurrentAndroidOptions.PhoneID,
                    DeviceName = AppHelper.GetDeviceName(),
                    firebaseToken = App.CurrentAndroidOptions.FireBaseToken,
                };
                var response = await LanberaApiClient.Instance.PostRequest<CredentialOptions, LoginResult>("users/Login", options, false);
                indLoading.IsVisible = false;
                if (response != null)
                {
                    if (response.message == LoginMessages.Success)
                    { 
                        // The current name is stored trimmed here, while UserName in the device
                        // options below keeps the raw text.
                        App.CurrentUserName = txtUsername.Text.Trim();
                        App.CurrentUserId = response.UserId;
                        // Resets search filters to BestMatch for the new account; the returned
                        // UserId must be a valid Guid string or this constructor throws.
                        App.CurrentSearchFilters = new SearchFilters() { LastActiveTime = null, OnlyFemale = false, OnlyMale = false, WithPic = false, SearchType = SearchType.BestMatch, UserId = new Guid(App.CurrentUserId), SearchId = "1" };
                        App.CurrentAndroidOptions.UserName = txtUsername.Text;
                        App.CurrentAndroidOptions.UserId = response.UserId;
                        App.CurrentAndroidOptions.Password = txtPassword.Text;
                        App.CurrentAndroidOptions.UserImg = response.UserImg;
                        App.CurrentAndroidOptions.Msgs = response.UnreadMsgs;
                        App.CurrentAndroidOptions.UpdatedProfile = false;
                        // Persists the updated device options before the token refresh and the
                        // switch to VerifyPage.
                        App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                        App.UpdateFirebaseToken();

                        Application.Current.MainPage = new VerifyPage();
                    }
                    else
                    {
                        lblResultTitle.TextColor = Color.Red;
                        lblResultTitle.Text = "Process Failed!!";
                        lblResult.Text = "Please try again later.";
                    }
                }

            });

        }

        /// <summary>
        /// Replaces the root page with LoginPage, dropping this page without saving anything.
        /// </summary>
        private void btnRedirect_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new LoginPage();
            });
        }

        public bool IsUserNameAllowed(string userName)
        {
            if (userName == null)
                return false;
            // The lookahead requires a leading letter, then 0–23 letters, digits, '_', '-' or '.',
            // and a final letter or digit, or an '_' not preceded by '-' or '.', so 1–24
            // characters in all. For example "john_doe" and "a" match, but "john-", "1abc" and
            // "a._" do not.
            Regex rgx = new Regex(@"^(?=[a-zA-Z])[-\w.]{0,23}([a-zA-Z\d]|(?<![-.])_)$");
            return rgx.IsMatch(userName);
        }
    }
}
