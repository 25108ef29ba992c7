/*
 * Signs a user in on this phone through the server's anonymous endpoints. When the page is built
 * it asks the server for users tied to the phone's ID. If any come back, they are shown in a list,
 * and tapping one signs in with that name. If none come back, it registers an anonymous user and
 * signs in with the returned id. A successful sign-in fills the App-wide and local-database user
 * state, then replaces MainPage with VerifyPage; the tabs and the back button also navigate by
 * replacing MainPage.
 */
using App5.ViewModelOperations;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DeviceUsers : ContentPage
    {
        public DeviceUsers()
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The lookup is queued on the main thread, so the constructor returns before the
            // request finishes and the page first shows its checking state.
            CheckDeviceUsers();
        }

        void CheckDeviceUsers()
        {
            // Queuing the async lambda on the main thread keeps the label and list updates after
            // each await on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var deviceUsers = await LanberaApiClient.Instance.GetRequest<System.Collections.Generic.List<SharedModel.SimpleUser>>("Anon/GetDeviceUsers?phoneId=" + App.CurrentAndroidOptions.PhoneID);
                    if (deviceUsers != null && deviceUsers.Any())
                    {
                        int maxCount = deviceUsers.Count;
                        // The height is capped at three rows. For example, 5 users give maxCount 3
                        // and a height of 3*45+30 = 165, while 1 user gives 75. The extra users
                        // stay reachable inside the list.
                        if (maxCount > 3)
                        {
                            maxCount = 3;
                        }
                        LvDeviceUsers.HeightRequest = (maxCount * 45) + 30;
                        LvDeviceUsers.ItemsSource = deviceUsers;
                        // The checking label gives way to the list and the login/register options
                        // only once users were found.
                        LblChecking.IsVisible = false;
                        LytOptions.IsVisible = true;
                        LvDeviceUsers.IsVisible = true;
                    }
                    else
                    {
                        //create new user
                        CreateAnonymousUser();
                    }
                }
                catch (Exception)
                {

                }
            });
        }

        /// <summary>
        /// Registers the phone as an anonymous profile and maps the integer status onto a
        /// RegisterStatus case. Every outcome other than Success only shows an alert and leaves the
        /// page as it is.
        /// </summary>
        void CreateAnonymousUser()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    LblChecking.Text = "Creating new user...";

                    var model = new SharedModel.UserProfileEntity()
                    {
                        IsAnonymous = true,
                        PhoneId = App.CurrentAndroidOptions.PhoneID,
                        DeviceName = AppHelper.GetDeviceName()
                    };

                    var result = await LanberaApiClient.Instance.PostRequest<SharedModel.UserProfileEntity, SharedModel.LoginResult>("Anon/AnonRegister", model);
                    switch (result.status)
                    {
                        case (int)SharedModel.RegisterStatus.Success:
                            {
                                // JoinDate is stamped and saved to the UserLocalInfo table only on
                                // successful registration, before the sign-in starts.
                                App.CurrentAndroidOptions.JoinDate = DateTime.Now;
                                App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                                // The registration result's UserId is what gets passed as the name
                                // argument here.
                                LoginWithPhoneId(result.UserId);
                            }
                            break;
                        case (int)SharedModel.RegisterStatus.Failed:
                            {
                                await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                            }
                            break;
                        case (int)SharedModel.RegisterStatus.Blocked:
                            {
                                await DisplayAlert("Action Blocked!!", "You're restricted from creating new account.", "OK");
                            }
                            break;
                        case (int)SharedModel.RegisterStatus.DuplicateName:
                            {
                                await DisplayAlert("Name Taken!!", "This name is already taken, Pick another name.", "OK");
                            }
                            break;
                        default:
                            {
                                await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                            }
                            break;
                    }
                }
                catch (Exception)
                {

                }
            });
        }

        /// <summary>
        /// Signs in with the phone ID, the device name and the given name. It hides the list and
        /// options and shows "Signing in..." while the request runs. A null result leaves that
        /// label in place.
        /// </summary>
        void LoginWithPhoneId(string selectedName)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                LvDeviceUsers.IsVisible = false;

                LblChecking.Text = "Signing in...";
                LblChecking.IsVisible = true;
                LytOptions.IsVisible = false;
                LvDeviceUsers.IsVisible = false;

                var model = new SharedModel.CredentialOptions()
                {
                    phoneId = App.CurrentAndroidOptions.PhoneID,
                    DeviceName = AppHelper.GetDeviceName(),
                    username = selectedName
                };

                var result = await LanberaApiClient.Instance.PostRequest<SharedModel.CredentialOptions, SharedModel.LoginResult>("Anon/AnonLogin", model);
                if (result != null)
                {
                    if (result.message == SharedModel.LoginMessages.Success)
                    {
                        App.CurrentUserName = selectedName.Trim();
                        App.CurrentUserId = result.UserId;
                        // The search filters build a Guid from CurrentUserId, so result.UserId
                        // must be a GUID string here.
                        App.CurrentSearchFilters =
                            new SharedModel.SearchFilters
                            {
                                LastActiveTime = null,
                                OnlyFemale = false,
                                OnlyMale = false,
                                WithPic = false,
                                SearchType = SharedModel.SearchType.Meeting,
                                UserId = new System.Guid(App.CurrentUserId),
                                SearchId = "1"
                            };

                        // The login result is copied into CurrentAndroidOptions with an empty
                        // password, then saved as the UserLocalInfo table.
                        App.CurrentAndroidOptions.UserName = selectedName;
                        App.CurrentAndroidOptions.UserId = result.UserId;
                        App.CurrentAndroidOptions.Password = string.Empty;
                        App.CurrentAndroidOptions.UserImg = result.UserImg;
                        App.CurrentAndroidOptions.Msgs = result.UnreadMsgs;
                        App.CurrentAndroidOptions.UpdatedProfile = false;
                        App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                        //update firebase token
                        App.UpdateFirebaseToken();

                        //update user points from server
                        await App.UpdatePoints();

                        (Xamarin.Forms.Application.Current as App).UpdateSignalRClient();

                        // Navigation happens only after the token update, the awaited points
                        // refresh and the SignalR update have run.
                        Application.Current.MainPage = new VerifyPage();
                    }
                    else
                    {
                        //Restricted
                        LblChecking.TextColor = Color.Red;
                        // The list and options stay hidden in this case, so the user can only
                        // leave the page, for example with the back button.
                        LblChecking.Text = "You're restricted from signing in.";
                    }
                }
            });
        }

        private void LytLoginTab_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new LoginPage();
            });
        }

        private void LytRegisterTab_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new RegisterPage();
            });
        }

        private void LvDeviceUsers_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            var selectedUser = e.Item as SharedModel.SimpleUser;
            if (selectedUser != null)
            {
                // The tapped user's Name becomes the username sent to Anon/AnonLogin.
                LoginWithPhoneId(selectedUser.Name);
            }
        }

        private void ViewCell_Tapped(object sender, EventArgs e)
        {
        }
        protected override bool OnBackButtonPressed()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new RegisterOptions();
            });
            // Returning true consumes the back press, so the default back navigation is replaced
            // by the switch to RegisterOptions.
            return true;
        }
    }
}
