/*
 * Collects a country, gender and age in a popup and, after the search button passes its checks,
 * starts a rewarded ad whose outcome comes back later as a "RewardPoints" message from App. On the
 * result "1" it builds a UserHmu from the current field values, raises AslIsSelected and closes
 * the top popup; any other result shows the status label and brings back the button. The country
 * comes from a nested CountriesPopup through its TopicIsSelected event, and the male and female
 * taps toggle the gender field. The age entry uses "00" as a placeholder, which is cleared on
 * focus and restored when the entry is left empty.
 */
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Pages;
using SharedModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAslPopup : PopupPage
    {
        public delegate void AslAdded(UserHmu userHmu);
        public event AslAdded AslIsSelected;
        bool _aslCreated;
        /// <summary>
        /// Holds "M" or "F"; it sets both Asl_Sex (true only for "M") and Asl_SexText.
        /// </summary>
        string gender;
        bool isUnderAge;


        public UserAslPopup()
        {
            InitializeComponent();
            gender = "M";
            _aslCreated = false;

            // Button_Clicked resumes here, since ShowRewardedAd returns nothing and its result
            // arrives as this string message; only "1" leads to submission.
            MessagingCenter.Subscribe<App, string>(this, "RewardPoints", async (arg1, result) =>
            {
                // Runs on the main thread because the handler updates page controls.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (result == "1")
                    {
                        // Values are read when the message arrives, not at click time; for
                        // example, "Worldwide" gives a null Asl_Location, and gender "F" gives
                        // Asl_Sex false.
                        UserHmu hmu = new UserHmu
                        {
                            Asl_Age = int.Parse(TxtAge.Text),
                            Asl_Location = LblCountry.Text == "Worldwide" ? null : LblCountry.Text,
                            Asl_Sex = gender == "M" ? true : false,
                            UserId = new Guid(App.CurrentUserId),
                            Asl_SexText = gender,
                            TypeId = 0,
                            UnderAge = isUnderAge,
                        };

                        AslIsSelected?.Invoke(hmu);

                        // Pops whatever popup is on top of the stack, which is expected to be this
                        // page.
                        await ClosePage();

                        LblStatus.IsVisible = false;
                        LytLoading.IsVisible = false;
                        BtnSearch.IsVisible = true;
                    }
                    else
                    {
                        // On a failed result the status label shows and the search button returns,
                        // so the user can try again.
                        LblStatus.IsVisible = true;
                        LytLoading.IsVisible = false;
                        BtnSearch.IsVisible = true;
                    }
                });
            });
        }

        private void TxtKeyword_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        //proper implementation for closing popups safely
        public async Task ClosePage()
        {
            try
            {
                // PopAsync runs only when the stack is non-empty, and any exception is swallowed,
                // so callers never see a failure from closing.
                if (Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Any())
                {
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        protected override void OnAppearing()
        {
        }

        protected override void OnDisappearing()
        {

        }

        private void CvCountries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                LblStatus.IsVisible = false;
                // "Select" is the label text until CountriesPopup_TopicIsSelected writes a chosen
                // country.
                if (LblCountry.Text == "Select")
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Location Required!", "Select Country First", "Ok");

                    return;
                }
                // Empty, "0" and "00" all count as no age, matching the placeholder handling in
                // the TxtAge handlers.
                if (TxtAge.Text == "" || TxtAge.Text == "0" || TxtAge.Text == "00")
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Age Required!", "Select Age First", "Ok");

                    return;
                }

                // Ages below 13 stop here; for example, "12" shows the warning and no ad starts.
                if (int.Parse(TxtAge.Text) < 13)
                {
                    await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Warning!", "Your age can't be less than 13. We have marked your account as underage even if you will change it.", "Ok");

                    return;
                }

                // The loading layout replaces the button until the RewardPoints message arrives.
                LytLoading.IsVisible = true;
                BtnSearch.IsVisible = false;

                App.NativeAdsManager.ShowRewardedAd();
            });
        }

        private void OpenCountries_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // A new popup is made on each tap and its handler is attached before it is
                    // pushed above this one; any errors are swallowed.
                    Popups.CountriesPopup countryPopup = new Popups.CountriesPopup();
                    countryPopup.IsRequired = true;
                    countryPopup.TopicIsSelected += CountriesPopup_TopicIsSelected;

                    Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(countryPopup);
                }
                catch
                {
                }
            });
        }

        void CountriesPopup_TopicIsSelected(string country, bool countrySelected)
        {
            // A callback with countrySelected false leaves "Select" or the earlier choice in
            // place.
            if (countrySelected)
            {
                LblCountry.Text = country;
                LblCountry.TextColor = Color.Black;
            }
        }

        private void SelectMale_Tapped(object sender, EventArgs e)
        {
            LblMale.TextColor = Color.Black;
            LblFemale.TextColor = Color.LightGray;
            gender = "M";
        }

        private void SelectFemale_Tapped(object sender, EventArgs e)
        {
            LblMale.TextColor = Color.LightGray;
            LblFemale.TextColor = Color.Black;
            gender = "F";
        }

        private void TxtAge_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Placeholder zeros are shown grey, and any real entry is shown black.
            if (TxtAge.Text == "00" || TxtAge.Text == "0")
            {
                TxtAge.TextColor = Color.LightGray;
            }
            else
            {
                TxtAge.TextColor = Color.Black;
            }
        }

        private void TxtAge_Focused(object sender, FocusEventArgs e)
        {
            // Clears the placeholder on focus so the user can type a value directly.
            if (TxtAge.Text == "00" || TxtAge.Text == "0")
            {
                TxtAge.Text = "";
            }
        }

        private void TxtAge_Unfocused(object sender, FocusEventArgs e)
        {
            // Restores "00" when the entry is left empty, which Button_Clicked then rejects.
            if (TxtAge.Text == "")
            {
                TxtAge.Text = "00";
            }
        }
    }
}
