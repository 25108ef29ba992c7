/*
 * Popup that walks a signed-in user through attaching and verifying an email address, driven by
 * the AuthStatus in an AuthResponse passed to Initiate. OnAppearing lays out the popup for that
 * status. The action tap then submits either a new email or a confirmation code to the remote API,
 * and the change-email and resend buttons send their own requests. Each handler runs on the main
 * thread, shows the loading animation, awaits a GetRequest<AuthStatus> call keyed by
 * App.CurrentUserId, and sets labels and visibility from the returned status. The shared
 * _authResponse.AuthStatus decides which branch the next tap takes, and a verified result closes
 * the popup and replaces the main page with the app shell.
 */
using FFImageLoading;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Pages;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App5.ViewModelOperations;
using App5.LocalDB;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirebaseAuthPopup : PopupPage
    {
        public FirebaseAuthPopup()
        {
            try
            {
                InitializeComponent();

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Holds the account state the popup works from. OnAppearing and every tap handler read its
        /// AuthStatus, and the handlers overwrite that status as server replies arrive.
        /// </summary>
        private AuthResponse _authResponse;

        /// <summary>
        /// Inclusive bounds for a confirmation code, so only four-digit values from 1000 to 9999
        /// pass IsValidCode.
        /// </summary>
        int _min = 1000;
        int _max = 9999;
        /// <summary>
        /// Must be called before the popup appears, because OnAppearing switches on
        /// _authResponse.AuthStatus as soon as the page is shown.
        /// </summary>
        public void Initiate(AuthResponse authResponse)
        {
            _authResponse = authResponse;
        }
        protected override void OnAppearing()
        {

            // The layout work runs as an async lambda on the UI thread so the awaited animations
            // can run in sequence without blocking OnAppearing itself.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await ShowLoadingAsync(true, false);

                switch (_authResponse.AuthStatus)
                {
                    // No address is stored yet, so the email entry frame is shown and the code box
                    // is hidden. The action label reads Save, which makes TapRefresh_Tapped take
                    // its email-submission branch.
                    case AuthStatus.HasNoEmail:
                        LblTitle.Text = "Enter a valid email";
                        LblSubTitle.Text = "To verify your account";
                        LblActionText.Text = "Save";
                        LblIncase.IsVisible = false;
                        txtEmail.Text = "";
                        TxtCode.IsVisible = false;
                        FrmEmail.IsVisible = true;
                        FrameMessage.IsVisible = true;
                        break;
                    case AuthStatus.NotEmailVerified:
                        // The server-side address from the response is copied into the local
                        // options and saved to the UserLocalInfo table before it is shown, so the
                        // app's stored email matches the address the code was sent to.
                        App.CurrentAndroidOptions.Email = _authResponse.Email;
                        App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                        LblEmail.Text = App.CurrentAndroidOptions.Email;


                        LblTitle.Text = "Enter confirmation code";
                        LblSubTitle.Text = "We just sent you on";
                        LblActionText.Text = "Verify";
                        LblIncase.IsVisible = true;
                        FrameMessage.IsVisible = true;

                        // Four fade-out and fade-in pairs of 250 ms each blink the verify label
                        // for about 2 seconds (8 × 250 ms) to draw the eye to it.
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                        break;
                    case AuthStatus.EmailVerified:
                    // Both verified states show the locally stored email rather than one from the
                    // response, and they never reveal the after-send options layout.
                    case AuthStatus.AlreadyVerified:

                        LblEmail.Text = App.CurrentAndroidOptions.Email;


                        LblTitle.Text = "Enter confirmation code";
                        LblSubTitle.Text = "We just sent you on";
                        LblActionText.Text = "Verify";
                        LblIncase.IsVisible = true;
                        FrameMessage.IsVisible = true;

                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                        break;
                    default:
                        break;
                }

                // The loader is hidden while the message frame fades in and slides back to its
                // origin, with all three running in parallel over about 200 ms.
                await Task.WhenAll(ShowLoadingAsync(false, false),
                    FrameMessage.FadeTo(1, 200),
                    FrameMessage.TranslateTo(0, 0, 200));
                // Only an unverified account gets the resend and change-email options, faded in
                // 300 ms after the message frame settles.
                if (_authResponse.AuthStatus == AuthStatus.NotEmailVerified)
                {
                    await Task.Delay(300);
                    await LytAfterSendOptions.FadeTo(1, 350, Easing.CubicInOut);
                }
            });

        }
        /// <summary>
        /// The single action button serves two modes. While the status is HasNoEmail it saves a new
        /// address, and otherwise it submits the confirmation code typed in TxtCode.
        /// </summary>
        private void TapRefresh_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ShowLoadingAsync(true, false);
                    if (_authResponse.AuthStatus == AuthStatus.HasNoEmail)
                    {
                        // An empty field is rejected before Trim, so a null Text never reaches the
                        // regex.
                        if (string.IsNullOrEmpty(txtEmail.Text))
                        {
                            await DisplayAlert("Error!", "Please enter a valid email so you can verify your account.", "OK");
                            await ShowLoadingAsync(false, false);
                            return;
                        }
                        var email = txtEmail.Text.Trim();


                        if (!IsValidEmail(email))
                        {
                            await DisplayAlert("Error!", "Please enter a valid email so you can verify your account.", "OK");
                            await ShowLoadingAsync(false, false);
                            return;
                        }

                        // The trimmed address is sent with the current user id. The reply status
                        // decides whether a code was sent (NotEmailVerified), whether the address
                        // is taken (EmailExist), or whether the attempt failed.
                        var verifyFromApi = await App5.ViewModelOperations.LanberaApiClient.Instance.GetRequest<AuthStatus>("adminauth/SaveEmail?userid=" + App.CurrentUserId + "&email=" + email);


                        if (verifyFromApi == AuthStatus.NotEmailVerified)
                        {
                            // Moving the stored status to NotEmailVerified makes the next tap of
                            // the same button go to the code branch. The layout switches in step:
                            // the code box is shown and the email frame is hidden.
                            _authResponse.AuthStatus = AuthStatus.NotEmailVerified;
                            App.CurrentAndroidOptions.Email = email;
                            App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);
                            LblEmail.Text = App.CurrentAndroidOptions.Email;
                            LblTitle.Text = "Enter confirmation code";
                            LblSubTitle.Text = "We just sent you on";
                            LblActionText.Text = "Verify";
                            LblIncase.IsVisible = true;
                            FrameMessage.IsVisible = true;
                            TxtCode.IsVisible = true;
                            FrmEmail.IsVisible = false;
                            await ShowLoadingAsync(false, false);
                            await LblVerify.FadeTo(0, 250);
                            await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                            await LblVerify.FadeTo(0, 250);
                            await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                            await LblVerify.FadeTo(0, 250);
                            await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                            await LblVerify.FadeTo(0, 250);
                            await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                            await Task.Delay(300);
                            await LytAfterSendOptions.FadeTo(1, 350, Easing.CubicInOut);
                            return;
                        }
                        else if (verifyFromApi == AuthStatus.EmailExist)
                        {

                            await ShowLoadingAsync(false, false);

                            await DisplayAlert("Error!", "The email address is already in use by another account.", "OK");
                            return;
                        }

                        // Any reply other than the two handled above ends here with a generic
                        // error.
                        await ShowLoadingAsync(false, false);
                        await DisplayAlert("Error!", "Error occured, please try again later.", "OK");

                        return;
                    }
                    // The code is checked locally first, so non-numeric or out-of-range input
                    // never triggers a request. For example, "0042" parses to 42 and is rejected.
                    if (!IsValidCode(TxtCode.Text))
                    {
                        await DisplayAlert("Error!", "Please enter a valid code so you can verify your account.", "OK");
                        await ShowLoadingAsync(false, false);
                        return;
                    }
                    var verifyFromApi2 = await App5.ViewModelOperations.LanberaApiClient.Instance.GetRequest<AuthStatus>("adminauth/Verifyuomail?userid=" + App.CurrentUserId + "&code=" + TxtCode.Text);

                    // The reply is stored before branching, so the following tap follows whatever
                    // state the server reported.
                    _authResponse.AuthStatus = verifyFromApi2;
                    switch (verifyFromApi2)
                    {
                        case AuthStatus.NotFound:
                            // An unknown user has its saved data cleared before the alert asks
                            // them to log in again.
                            App.ClearUserSavedData();
                            await DisplayAlert("Error!", "User doesn't exist, please login again.", "OK");
                            await ShowLoadingAsync(false, false);
                            return;
                        case AuthStatus.NotEmailVerified:
                        // These statuses leave the switch and reach the general error alert below
                        // it, which also hides the loading animation.
                        case AuthStatus.Banned:
                        case AuthStatus.HasNoEmail:
                            break;
                        case AuthStatus.AuthError:
                            break;
                        case AuthStatus.EmailVerified:
                        case AuthStatus.AlreadyVerified:

                            // ClosePage is started but not awaited, so the main page is replaced
                            // with AppShell at once while the popup animates out.
                            _ = ClosePage();
                            App.Current.MainPage = new AppShell();
                            return;
                        case AuthStatus.TryLater:
                            await DisplayAlert("Error!", "You tried many times, please wait for awhile and try again.", "OK");
                            await ShowLoadingAsync(false, false);
                            return;
                        case AuthStatus.InvalidCode:
                            await DisplayAlert("Error!", "Invalid code.", "OK");
                            await ShowLoadingAsync(false, false);
                            return;
                        default:
                            return;
                    }

                    await DisplayAlert("Error!", "Error occured, please try again later.", "OK");
                    await ShowLoadingAsync(false, false);


                }
                catch
                {
                    await DisplayAlert("Error!", "Error occured, please try again later.", "OK");
                    await ShowLoadingAsync(false, false);
                }
            });
        }

        private bool IsValidEmail(string strIn)
        {
            return Regex.IsMatch(strIn, @"^([\w-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w-]+\.)+))([a-zA-Z]{2,}|[0-9]{1,3})(\]?)$");
        }

        private bool IsValidCode(string strIn)
        {

            // Non-numeric text, or text that does not fit in an int, fails here before the range
            // check.
            if (!int.TryParse(strIn, out int code))
                return false;


            // Worked example: "4821" passes, while "999" and "10000" fall outside 1000–9999 and
            // fail.
            return code >= _min && code <= _max;
        }

        /// <summary>
        /// One Lottie-style view serves as both the spinner and the success animation. Passing true
        /// shows the loading animation, and false switches to the email-sent animation, which stays
        /// visible only when isSuccess is true.
        /// </summary>
        private async Task ShowLoadingAsync(bool isLoading, bool isSuccess = false)
        {

            if (isLoading)
            {
                AnimNewFeedback.IsVisible = true;
                AnimNewFeedback.Animation = "loadingsetting.json";
                AnimNewFeedback.ResumeAnimation();
                // The short pause gives the spinner time to appear before the caller starts its
                // request.
                await Task.Delay(200);
                return;
            }

            // The animation is swapped even when it is about to be hidden, so a later success call
            // only needs to show and resume it.
            AnimNewFeedback.Animation = "emailsent.json";

            AnimNewFeedback.IsVisible = isSuccess;
            if (isSuccess)
            {
                AnimNewFeedback.ResumeAnimation();
            }




        }
        /// <summary>
        /// Asks the server to remove the stored email. The popup returns to the email-entry layout
        /// only when the reply is HasNoEmail, and verified or banned accounts get a specific
        /// refusal message.
        /// </summary>
        private void BtnChangeEmail_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ShowLoadingAsync(true, false);

                    var verifyFromApi = await App5.ViewModelOperations.LanberaApiClient.Instance.GetRequest<AuthStatus>("adminauth/DeleteEmail?userid=" + App.CurrentUserId);

                    // The spinner is hidden before any alert, so messages do not appear over the
                    // loading animation.
                    await ShowLoadingAsync(false, false);
                    switch (verifyFromApi)
                    {
                        case AuthStatus.EmailVerified:
                            await DisplayAlert("Error!", "Error occured, You can't change email for a verified account.", "OK");
                            break;
                        case AuthStatus.Banned:
                            await DisplayAlert("Error!", "Error occured, You can't change email for a banned account.", "OK");
                            break;
                        case AuthStatus.HasNoEmail:

                            // The status goes back to HasNoEmail so the action button again saves
                            // an email, and the layout matches the one OnAppearing builds for that
                            // state.
                            _authResponse.AuthStatus = AuthStatus.HasNoEmail;

                            LblTitle.Text = "Enter a valid email";
                            LblSubTitle.Text = "To verify your account";
                            LblActionText.Text = "Save";
                            LblIncase.IsVisible = false;
                            txtEmail.Text = "";
                            TxtCode.IsVisible = false;
                            FrmEmail.IsVisible = true;
                            FrameMessage.IsVisible = true;
                            break;
                        default:
                            await DisplayAlert("Error!", "Error occured, please try again later.", "OK");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    await ShowLoadingAsync(false, false);
                    await DisplayAlert("Error!", "Error occured, please try again later.", "OK");
                }
            });

        }

        /// <summary>
        /// Requests a new confirmation code. A NotEmailVerified reply means a code was sent, so the
        /// success animation plays and the title changes. Any other reply shows a generic error.
        /// </summary>
        private void BtnResendCode_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ShowLoadingAsync(true, false);

                    var verifyFromApi = await App5.ViewModelOperations.LanberaApiClient.Instance.GetRequest<AuthStatus>("adminauth/Resend?userid=" + App.CurrentUserId);

                    if (verifyFromApi == AuthStatus.NotEmailVerified)
                    {
                        // isSuccess true leaves the email-sent animation visible and playing
                        // instead of hiding it.
                        await ShowLoadingAsync(false, true);
                        LblTitle.Text = "Email Sent!";


                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicOut);
                        await LblVerify.FadeTo(0, 250);
                        await LblVerify.FadeTo(1, 250, Easing.CubicIn);
                        return;

                    }


                    await ShowLoadingAsync(false, false);
                    await DisplayAlert("Error!", "Error occured, please try again later.", "OK");



                }
                catch (Exception ex)
                {
                    await ShowLoadingAsync(false, false);
                    await DisplayAlert("Error!", "Error occured, please try again later.", "OK");
                }
            });
        }
        /// <summary>
        /// Pops the topmost popup with animation, but only when the popup stack is not empty.
        /// Exceptions from the pop are swallowed, which lets callers start it without awaiting.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch
            {
            }
        }

    }
}
