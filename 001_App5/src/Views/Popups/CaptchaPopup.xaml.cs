/*
 * Shows a three-number challenge. Each load fetches an int array from the API: the first three
 * entries are the choices, and the fourth sets whether the largest (0) or the smallest (any other
 * value) must be tapped. A correct tap raises CaptchaIsPassed and closes the popup. A wrong tap
 * loads a new question until the trial counter reaches three; then saved user data is cleared, the
 * device is marked banned and saved, and the blocked popup is shown. All UI work runs on the main
 * thread.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CaptchaPopup : PopupPage
    {
        public delegate void CaptchaPassed();
        public event CaptchaPassed CaptchaIsPassed;
        /// <summary>
        /// True when the current question asks for the largest number; it is reset on every load.
        /// </summary>
        bool _isLargest;
        /// <summary>
        /// Counts questions loaded, not wrong answers, so the first load makes it 1.
        /// </summary>
        int trials;
        int[] _question;
        public CaptchaPopup()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Every appearance requests a fresh question, which also raises the trial count.
        /// </summary>
        protected override void OnAppearing()
        {
            LoadQuestion();
        }

        private void LoadQuestion()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    base.OnAppearing();

                    _question = await ViewModelOperations.LanberaApiClient.Instance.GetRequest<int[]>("AdminAuth/Getquestion", false);
                    trials++;
                    // Index 3 is the mode flag, so the array must hold at least four entries.
                    if (_question[3] == 0)
                    {
                        LblQuestion.Text = "Select the largest number from below";
                        _isLargest = true;
                    }
                    else
                    {
                        LblQuestion.Text = "Select the smallest number from below";
                        _isLargest = false;
                    }
                    LblQuestion.FadeTo(1, 250);
                    Lbl1.Text = _question[0].ToString();
                    Lbl2.Text = _question[1].ToString();
                    Lbl3.Text = _question[2].ToString();

                    // The fade is not awaited, so it runs alongside the slide; each frame finishes
                    // sliding before the next one starts.
                    Frm1.FadeTo(1, 500, Easing.BounceIn);
                    await Frm1.TranslateTo(0, 0, 500, Easing.BounceIn);

                    Frm2.FadeTo(1, 500, Easing.BounceIn);
                    await Frm2.TranslateTo(0, 0, 500, Easing.BounceIn);

                    Frm3.FadeTo(1, 500, Easing.BounceIn);
                    await Frm3.TranslateTo(0, 0, 500, Easing.BounceIn);
                }
                catch (Exception)
                {
                    await DisplayAlert("Error Occured!", "Please try again later.", "Ok");
                }
            });
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // An already banned device gets the blocked popup instead of having its answer
                    // checked.
                    if (App.CurrentDeviceOptions != null && App.CurrentDeviceOptions.IsBanned)
            {
                await PopupNavigation.Instance.PushAsync(new AccountBlockedPopup(), true);
                return;
            }
            // The casts throw if the sender is not a Frame holding a Label; the outer catch turns
            // that into an alert.
            if ((Frame)sender is { } frame && (Label)frame.Content is { } lbl)
            {
                var clickednum = int.Parse(lbl.Text);
                // Take(3) leaves out the mode flag. Example: [4, 9, 2, 1] asks for the smallest,
                // so only tapping 2 passes.
                var largest = _question.Take(3).Max();
                var smallest = _question.Take(3).Min();
                if (_isLargest)
                {
                    if (clickednum == largest)
                    {
                        CaptchaIsPassed?.Invoke();
                        await ClosePage();
                        return;
                    }
                }
                else
                {
                    if (clickednum == smallest)
                    {
                        CaptchaIsPassed?.Invoke();
                        await ClosePage();
                        return;
                    }

                }
                // A wrong answer on the first or second question reloads; a wrong answer on the
                // third bans the device.
                if (trials >= 3)
                {
                    // The ban is saved before the popup is pushed, so it holds even if showing the
                    // popup fails.
                    App.ClearUserSavedData();
                    App.CurrentDeviceOptions.IsBanned = true;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.DeviceLocalInfo);
                    try
                    {
                        await PopupNavigation.Instance.PushAsync(new AccountBlockedPopup(), true);
                    }
                    catch
                    {
                        await DisplayAlert("Error Occured!", "Please try again later.", "Ok");
                    }

                    return;
                }

                await LblQuestion.TranslateTo(10, 0, 250);
                await LblQuestion.FadeTo(0, 250);

                // The frames are hidden and dropped 50 units so the next load can fade and slide
                // them back into place.
                Frm1.Opacity = 0;
                Frm2.Opacity = 0;
                Frm3.Opacity = 0;

                Frm1.TranslateTo(0, 50, 250);
                Frm2.TranslateTo(0, 50, 250);
                Frm3.TranslateTo(0, 50, 250);

                await LblQuestion.TranslateTo(0,0, 100, Easing.CubicInOut);
                await LblQuestion.TranslateTo(0,0, 100, Easing.CubicInOut);
                LoadQuestion();
            }
                }
                catch
            {
                await DisplayAlert("Error Occured!", "Please try again later.", "Ok");
            }
            });
        }

        /// <summary>
        /// Pops only when the popup stack is non-empty and ignores any error while popping.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch { }
        }
    }
}
