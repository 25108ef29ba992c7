/*
 * Drives the sign-up screen. The register button checks the four entries and marks empty ones with
 * red frame borders, then builds a profile into the shared options field and shows a captcha
 * popup. The page posts that profile to the register endpoint only when the popup raises its
 * passed event, and it maps the returned integer code either to an alert or, on 1, to an automatic
 * login. That login stores the returned user data in app-wide state and the local database, calls
 * the app's token, points and SignalR updates, then replaces the root page. Each time the page
 * appears it also fetches a user count and recent avatars to show.
 */
using App5.ViewModelOperations;
using LiveUsers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using SharedModel;
using System.Text.RegularExpressions;
using System.Linq;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Color = Xamarin.Forms.Color;
using App5.Views.Popups;
using ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterPage : ContentPage
    {
        #region Properties
        /// <summary>
        /// Profile built by the register button and read later by the captcha handler, so it must
        /// be assigned before the popup is pushed; each valid submit overwrites it.
        /// </summary>
        UserProfileEntity options;

        #endregion

        #region  InitForm

        public RegisterPage()
        {
            try
            {
                InitializeComponent();
                NavigationPage.SetHasNavigationBar(this, false);
            }
            catch (Exception ex)
            {
                _ = ex;
            }
        }

        #endregion

        #region Methods
        private void btnRegister_Clicked(object sender, EventArgs e)
        {
            // The work is queued on the main thread so that border colours, alerts and popup
            // navigation all run on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Every attempt recolours all four frames: empty ones turn red and filled ones
                    // are reset, which clears marks left by an earlier attempt.
                    FrmUserName.BorderColor = String.IsNullOrWhiteSpace(txtUsername.Text) ? Color.Red : Color.Transparent;
                    FrmPassword.BorderColor = String.IsNullOrWhiteSpace(txtPassword.Text) ? Color.Red : Color.Transparent;
                    FrmConfirm.BorderColor = String.IsNullOrWhiteSpace(txtPasswordConfirm.Text) ? Color.Red : Color.Transparent;
                    FrmEmail.BorderColor = String.IsNullOrWhiteSpace(txtEmail.Text) ? Color.Red : Color.Transparent;

                    // If any field is blank, the red borders are the only feedback; the format
                    // checks below run only when all four have text.
                    if (String.IsNullOrWhiteSpace(txtPassword.Text) || String.IsNullOrWhiteSpace(txtUsername.Text) || String.IsNullOrWhiteSpace(txtEmail.Text) || String.IsNullOrWhiteSpace(txtPasswordConfirm.Text))
                    {
                        return;
                    }
                    else
                    {

                        // Checks run in a fixed order (username format, password match, email
                        // format), and the first failure shows its alert, marks its frames and
                        // stops.
                        if (!IsUserNameAllowed(txtUsername.Text))
                        {
                            await DisplayAlert("Error!", "Username is not valid. It should contains only English characters, numbers, or '_'", "OK");
                            FrmUserName.BorderColor = Color.Red;
                            return;
                        }

                        else if (txtPassword.Text != txtPasswordConfirm.Text)
                        {
                            await DisplayAlert("Error!", "Password and Confirmation doesn't match", "OK");
                            FrmPassword.BorderColor = FrmConfirm.BorderColor = Color.Red;
                            return;
                        }
                        else if (!IsValidEmail(txtEmail.Text))
                        {
                            await DisplayAlert("Error!", "Please enter valid email so you can confirm your account.", "OK");
                            FrmEmail.BorderColor = Color.Red;
                            return;
                        }

                    }

                    // The device id and device name are taken from app state at submit time, so
                    // they go out with the register request.
                    options = new UserProfileEntity
                    {
                        Name = txtUsername.Text,
                        Password = txtPassword.Text,
                        PhoneId = App.CurrentAndroidOptions.PhoneID,
                        DeviceName = AppHelper.GetDeviceName(),
                        Email = txtEmail.Text ?? string.Empty,
                    };

                    CaptchaPopup c = new CaptchaPopup();

                    // Registration continues only through this event; if the popup closes without
                    // raising it, nothing is sent and options stays as built.
                    c.CaptchaIsPassed += CaptchaPopup_CaptchaIsPassed;

                    await PopupNavigation.Instance.PushAsync(c);


                }
                catch (Exception ex)
                {
                    _ = ex;
                    indLoading.IsVisible = false;
                    await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                }
            });
        }

        void CaptchaPopup_CaptchaIsPassed()
        {
            Device.BeginInvokeOnMainThread(async () =>
           {
               try
               {
                   indLoading.IsVisible = true;
                   // The server answers with an integer code. Below, -9 means email taken, 1
                   // success, 0 failure, 2 blocked, -1 name taken, and any other value falls back
                   // to the generic failure alert.
                   int result = await LanberaApiClient.Instance.PostRequest<UserProfileEntity, int>("users/Register", options);
                   indLoading.IsVisible = false;
                   if (result != -9)
                   {
                       if (result == 1)
                       {
                           // The join date is set to local time and persisted before the login
                           // attempt, so it stays saved even if the automatic login then fails.
                           App.CurrentAndroidOptions.JoinDate = DateTime.Now;
                           App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                           // Logs in with the same entry values just registered, rather than
                           // sending the user to the login page.
                           LoginAutomatically();
                       }

                       else if (result == 0)
                       {
                           indLoading.IsVisible = false;
                           await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                       }

                       else if (result == 2)
                       {
                           indLoading.IsVisible = false;
                           await DisplayAlert("Action Blocked!!", "You're restricted from creating new account.", "OK");
                       }

                       else if (result == -1)
                       {
                           indLoading.IsVisible = false;
                           await DisplayAlert("Name Taken!!", "This name is already taken, Pick another name.", "OK");
                       }
                       else
                       {
                           indLoading.IsVisible = false;
                           await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
                       }
                   }

                   else
                   {
                       indLoading.IsVisible = false;
                       await DisplayAlert("Email Taken!!", "This email is already used, enter another email.", "OK");
                   }
               }
               catch
               {
                   indLoading.IsVisible = false;
                   await DisplayAlert("Process Failed!!", "Please try again later.", "OK");
               }
           });
        }


        private bool IsValidEmail(string strIn)
        {
            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\]?)$");
        }

        private void LoginAutomatically()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                // Credentials are read again from the entries, not from options, and include the
                // stored push token.
                CredentialOptions credentialOptions = new CredentialOptions() { username = txtUsername.Text, password = txtPassword.Text, phoneId = App.CurrentAndroidOptions.PhoneID, DeviceName = AppHelper.GetDeviceName(), firebaseToken = App.CurrentAndroidOptions.FireBaseToken };
                var result = await LanberaApiClient.Instance.PostRequest<CredentialOptions, LoginResult>("users/Login", credentialOptions);

                if (result != null)
                {
                    // Any message other than success, including a null result, ends with the same
                    // generic alert and hides the loader.
                    if (result.message == LoginMessages.Success)
                    {
                        App.CurrentUserName = txtUsername.Text.Trim();
                        App.CurrentUserId = result.UserId;
                        // Default search filters apply no gender, picture or activity restriction.
                        // new Guid throws if the returned id is not a valid GUID string, and the
                        // catch below turns that into the failure alert.
                        App.CurrentSearchFilters = new SearchFilters()
                        {
                            LastActiveTime = null,
                            OnlyFemale = false,
                            OnlyMale = false,
                            WithPic = false,
                            SearchType = SearchType.FULL,
                            UserId = new Guid(App.CurrentUserId),
                            SearchId = "1"
                        };
                        App.CurrentAndroidOptions.UserName = txtUsername.Text;
                        App.CurrentAndroidOptions.UserId = result.UserId;
                        App.CurrentAndroidOptions.Password = txtPassword.Text;
                        App.CurrentAndroidOptions.UserImg = result.UserImg;
                        App.CurrentAndroidOptions.Msgs = result.UnreadMsgs;
                        App.CurrentAndroidOptions.UpdatedProfile = false;

                        // Saves the user fields written just above to the local user table, so
                        // they are stored there before the app-level updates run.
                        App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

                        // The points update is awaited before the SignalR client is refreshed and
                        // the root page is swapped, so those steps run in this order.
                        App.UpdateFirebaseToken();
                        await App.UpdatePoints();
                        (Application.Current as App).UpdateSignalRClient();
                        Application.Current.MainPage = new VerifyPage();
                    }

                    else
                    {
                        indLoading.IsVisible = false;
                        await DisplayAlert("Process Failed!!", "Please try again later.", "Ok");
                    }
                }
                else
                {
                    indLoading.IsVisible = false;
                    await DisplayAlert("Process Failed!!", "Please try again later.", "Ok");
                }
                }
                catch
                {
                    indLoading.IsVisible = false;
                    await DisplayAlert("Process Failed!!", "Please try again later.", "Ok");
                }
            });
        }

        private void btnRedirect_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new LoginPage();
            });
        }

        private void GetRegisterPageData()
        {
            Device.BeginInvokeOnMainThread(async () =>
           {
               try
               {
                   // On a null response nothing changes: the recent-users frame is made visible
                   // and filled only when data arrives.
                   RegisterPageData myRegisterModel = await LanberaApiClient.Instance.GetRequest<RegisterPageData>("users/GetRegisterPageData");
                   if (myRegisterModel != null)
                   {
                       // Clearing first stops avatars from piling up, since this runs on every
                       // appearance.
                       LytUsers.Children.Clear();
                       FrmRecentUsers.IsVisible = true;
                       // The n0 format adds group separators with no decimals, so 12345 is shown
                       // as "12,345" under a culture that uses commas.
                       lblCount.Text = $"Join our {myRegisterModel.NumberOfUsers:n0} User App";

                       if (myRegisterModel != null)
                       {
                           foreach (var item in myRegisterModel.RecentUsers)
                           {
                               // Each avatar is a 50-wide circular cached image with a 5-unit
                               // right gap, downsampled to its view size, and its address is built
                               // from the image name plus ".jpg".
                               FFImageLoading.Forms.CachedImage img = new FFImageLoading.Forms.CachedImage
                               {
                                   Source = ServerAddress.Resolve("http://site.example/Images/" + item.ImgName + ".jpg"),
                                   Margin = new Thickness()
                                   {
                                       Right = 5
                                   },
                                   WidthRequest = 50,
                                   DownsampleToViewSize = true,
                                   Transformations = new System.Collections.Generic.List<FFImageLoading.Work.ITransformation>
                           {
                               new FFImageLoading.Transformations.CircleTransformation()
                           }
                               };

                               LytUsers.Children.Add(img);
                           }
                       }
                   }
               }
               catch
               {
               }
           });
        }

        public bool IsUserNameAllowed(string userName)
        {
            // The name must start with a letter and be 1 to 24 characters drawn from word
            // characters, '-' and '.', and must end with a letter, a digit, or an underscore not
            // preceded by '-' or '.'. For example, "john_" passes, while "john._" and "john-"
            // fail.
            Regex r = new Regex(@"^(?=[a-zA-Z])[-\w.]{0,23}([a-zA-Z\d]|(?<![-.])_)$");
            return r.IsMatch(userName);
        }

        #endregion

        #region Events

        private void Lytanonyous_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Replaces the root page with the device users page instead of pushing onto a
                // navigation stack.
                Application.Current.MainPage = new DeviceUsers();
            });
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
           {
               // Opens the terms page through the platform launcher, outside the app.
               await Launcher.OpenAsync(new Uri("http://site.example/terms-of-service.html"));
           });
        }

        #endregion

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the back press, so the platform does not close the page; the
            // options page becomes the new root.
            Application.Current.MainPage = new RegisterOptions();
            return true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            GetRegisterPageData();

            // The animations run one after the other, the logo first and then the main layout,
            // while the data fetch runs separately.
            Task.Run(async () =>
            {
                await ViewAnimations.FadeAnimY(Logo);
                await ViewAnimations.FadeAnimY(lytMain);
            });
        }

        private void txtUsername_Focused(object sender, FocusEventArgs e)
        {
            // Focusing a field clears the red error border that the register button may have set
            // on its frame.
            FrmUserName.BorderColor = Color.Transparent;
        }

        private void FrmPassword_Focused(object sender, FocusEventArgs e)
        {
            FrmPassword.BorderColor = Color.Transparent;
        }

        private void FrmConfirm_Focused(object sender, FocusEventArgs e)
        {
            FrmConfirm.BorderColor = Color.Transparent;
        }

        private void FrmEmail_Focused(object sender, FocusEventArgs e)
        {
            FrmEmail.BorderColor = Color.Transparent;
        }
    }
}
