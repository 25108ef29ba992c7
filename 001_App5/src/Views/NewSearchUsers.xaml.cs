/*
 * Drives a search landing page that, each time it appears, fetches counts from the API, fills the
 * total and today figures of three option views, then reveals them one after another with a flip
 * animation. Tap handlers open other pages through Shell routes or a popup, and the hardware back
 * button pops this page's navigation stack when it holds more than one page.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Work;
using System.Threading.Tasks;
using SharedModel;
using App5.ViewModelOperations;
using App5.CustomControls;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewSearchUsers : ContentPage
    {
        private ObservableCollection<sp_SearchUsersDetails_Result> _usersDataSource;
        private bool isLoading;
        private bool noMore;
        private List<int> _loadedIds;
        public NewSearchUsers()
        {
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                // When the response is null, the option views keep their current numbers and
                // visibility and no flip runs.
                HmuNumbers numbers = await LanberaApiClient.Instance.GetRequest<HmuNumbers>("hmu/GetHmuNumbers", false);
                if (numbers != null)
                {
                    SoptionAsl.TotalNumber = numbers.AslAll;
                    SoptionAsl.TodayNumber = numbers.AslToday;

                    SoptionInterests.TotalNumber = numbers.InterestsAll;
                    SoptionInterests.TodayNumber = numbers.InterestsToday;

                    sOptionSocials.TotalNumber = numbers.SocialAll;
                    sOptionSocials.TodayNumber = numbers.SocialToday;

                    // Awaiting each flip in turn makes them run one after another, so at 400 ms
                    // each the three reveals take about 1.2 seconds.
                    await Flip(SoptionAsl);
                    await Flip(SoptionInterests);
                    await Flip(sOptionSocials);
                }
            });
        }

        /// <summary>
        /// Turns the element edge-on at 90 degrees about the Y axis, then rotates it flat over 400
        /// ms with SpringIn easing, so it appears like a card flipping over.
        /// </summary>
        private async Task Flip(VisualElement element)
        {
            element.IsVisible = true;
            element.RotationY = 90;
            await element.RotateYTo(0, 400, Easing.SpringIn);
        }
        private void BackButton_Tapped(object sender, EventArgs e)
        {
            (Shell.Current as AppShell).MoveToHome();
        }
        /// <summary>
        /// Returning true marks the back press as handled; false leaves it to the platform's
        /// default handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack.Count > 1)
            {
                Navigation.PopAsync();
                return true;
            }
            return false;
        }
        private void OpenUserOfDay_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // Any exception thrown while starting the push is discarded, so a failed popup
                    // leaves this page unchanged.
                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Popups.UserOfDayPage());
                }
                catch { }
            });
        }

        private void TopsUsers_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Shell.Current.GoToAsync("TopUsers");
            });
        }

        private void SoptionAsl_OptionIsClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Shell.Current.GoToAsync("AslSearch");
            });
        }

        private void SoptionInterests_OptionIsClicked()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Shell.Current.GoToAsync("InterestsSearch");
            });
        }
    }
}
