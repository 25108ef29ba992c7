/*
 * Shows a dimmed popup that fetches the user of the day in the background and fills its name,
 * photo and score from a three-part string result. Tapping the close image, or getting an
 * unexpected result, pops the top popup off the popup navigation stack.
 */
using SharedModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserOfDayPage :  Rg.Plugins.Popup.Pages.PopupPage
    {
        public delegate void MoodSelected(MoodType selectedMood);

        public event MoodSelected MoodIsSelected;
        MoodType _selectedMood;
        public UserOfDayPage()
        {
            try
            {
                InitializeComponent();
                // Black at 70% opacity dims the page behind the popup while keeping it visible.
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.7);
               
                var imgClosetap = new TapGestureRecognizer();
                imgClosetap.Tapped += async (s, e) =>
                {
                    await ClosePage();
                };
                ImgClose.GestureRecognizers.Add(imgClosetap);
            }
            catch (Exception ex)
            {

            }
        }
        
        public async Task ClosePage()
        {
            try
            {
                // The pop is done only when the stack holds a popup, so repeated close requests
                // leave an empty stack alone.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch
            {
            }
        }

        private void PostTapped(object sender, EventArgs args)
        {
           
        }

       
        protected override void OnAppearing()
        {
            try
            {
                // The fetch runs on a thread-pool task so OnAppearing returns at once; every UI
                // change inside it is therefore marshalled to the main thread.
                Task.Run(async () =>
                {
                    var result = await ViewModelOperations.UsersOperations.Instance.GetUserOfTheDay();

                    // Only a three-element result is used: index 0 is the name, 1 the image
                    // source, 2 the score text; any other shape shows an error and closes.
                    if (result != null && result.Any() && result.Length == 3)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            IndLoading.IsVisible = false;
                            ImgPhoto.IsVisible = true;
                            LblName.Text = result[0].Trim();
                            // The comparison trims and lowercases both sides, so " Ann " matches
                            // "ann".
                            if (result[0].Trim().ToLower() == App.CurrentUserName.Trim().ToLower())
                            {
                                LblQuestion.Text = "You're User Of The Day!";

                            }
                            ImgPhoto.Source = result[1];
                          
                            // Text ending "from 1 Posts" becomes "from 1 Post"; other counts pass
                            // through unchanged.
                            LblScore.Text = result[2].Replace("from 1 Posts", "from 1 Post");

                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            await DisplayAlert("Error!", "Please try again later", "Ok");
                            await ClosePage();
                        });
                    }
                });
            }
            catch
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Error!", "Please try again later", "Ok");
                    await ClosePage();
                });
            }
        }

    }
}
