/*
 * A start page offers three choices, and two of them lead through a terms agreement step before
 * the app moves on. OnAppearing shows the options layout and animates its items in. The signup and
 * face buttons set _isSignup and call OpenAgreement, which animates the options out and the
 * agreement layout in. btnAgree_Clicked reads the checkbox and _isSignup to pick the next root
 * page, while the login button skips the agreement. Every navigation replaces
 * Application.Current.MainPage rather than pushing onto a stack.
 */
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using System;
using System.Threading.Tasks;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegisterOptions : ContentPage
    {
        /// <summary>
        /// Records which button opened the agreement: true for signup, which leads to RegisterPage,
        /// and false for the face button, which leads to DeviceUsers.
        /// </summary>
        private bool _isSignup;

        public RegisterOptions()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        protected override void OnAppearing()
        {
            // Reset on each appearance, so the page starts in face-button mode until signup is
            // tapped.
            _isSignup = false;
            base.OnAppearing();
            // UI changes and animations run on the main thread, and each await finishes before the
            // next element animates, which staggers the entrance.
            Device.BeginInvokeOnMainThread(async () =>
            {
                LytOptions.IsVisible = true;
                LytAgree.IsVisible = false;
                await ViewAnimations.FadeAnimY(Logo);

                await ViewAnimations.FadeAnimY(FaceButton);
                await ViewAnimations.FadeAnimY(LoginButton);
                await ViewAnimations.FadeAnimY(SignupButton);
            });
        }

        private void OpenAgreement()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // The option items are animated away first, so the layout swap below happens only
                // after they have left.
                await ViewAnimations.FadeAwayAnim(Logo, 0, -200);

                await ViewAnimations.FadeAwayAnim(FaceButton, -200, 0);
                await ViewAnimations.FadeAwayAnim(LoginButton, -200, 0);
                await ViewAnimations.FadeAwayAnim(SignupButton, 200, 0);

                // The layouts are swapped before the agreement elements animate in, so those
                // elements are visible while they animate.
                LytOptions.IsVisible = false;
                LytAgree.IsVisible = true;

                await ViewAnimations.FadeAnimY(ImgHandShake);
                await ViewAnimations.FadeAnimY(FrmFirstPart);
                await ViewAnimations.FadeAnimY(FrmAccept);
                await ViewAnimations.FadeAnimY(btnAgree);
            });
        }

        private void TapGestureRecognizer_Tapped_1(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Launcher.OpenAsync(new Uri("http://website.example/terms-of-service.html"));
            });
        }

        private void SignupButton_Clicked(object sender, EventArgs e)
        {
            _isSignup = true;
            OpenAgreement();
        }

        private void LoginButton_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Application.Current.MainPage = new LoginPage();
            });

        }

        private void FaceButton_Clicked(object sender, EventArgs e)
        {
            _isSignup = false;
            OpenAgreement();
        }

        private void TapPolicy_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Launcher.OpenAsync(new Uri("http://website.example/PrivacyPolicy.html"));
            });
        }

        /// <summary>
        /// Gives the acceptance area a standing hint: white box and no frame border when checked,
        /// light pink on both when unchecked.
        /// </summary>
        private void cBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (cBox.IsChecked)
            {
                cBox.Color = Color.White;
                FrmAccept.BorderColor = Color.Transparent;
            }
            else
            {
                cBox.Color = Color.LightPink;
                FrmAccept.BorderColor = Color.LightPink;
            }
        }

        private void btnAgree_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Only a checked box lets the user move on, and _isSignup decides the target page.
                if (cBox.IsChecked)
                {
                    if (_isSignup)
                    {
                        Application.Current.MainPage = new RegisterPage();
                    }
                    else
                    {
                        Application.Current.MainPage = new DeviceUsers();
                    }
                }
                else
                {
                    // When unchecked, the box turns red and runs three cycles of fading out over
                    // 100 ms and back in over 250 ms while the frame border flips between red and
                    // transparent. It ends fully visible with a red border.
                    cBox.Color = Color.Red;
                    await cBox.FadeTo(0, 100);
                    FrmAccept.BorderColor = Color.Red;
                    await cBox.FadeTo(1, 250, Easing.CubicInOut);
                    FrmAccept.BorderColor = Color.Transparent;
                    await cBox.FadeTo(0, 100);
                    FrmAccept.BorderColor = Color.Red;
                    await cBox.FadeTo(1, 250, Easing.CubicInOut);
                    FrmAccept.BorderColor = Color.Transparent;
                    await cBox.FadeTo(0, 100);
                    FrmAccept.BorderColor = Color.Red;
                    await cBox.FadeTo(1, 250, Easing.CubicInOut);
                }
            });
        }
        protected override bool OnBackButtonPressed()
        {
           // A new instance returns the user from the agreement view to the options, because its
           // OnAppearing shows LytOptions. Returning true stops the default back handling.
           Application.Current.MainPage = new RegisterOptions();
            return true;
        }
    }
}
