/*
 * Shows a popup form that collects age, country and gender, checks them, posts a UserHmu record to
 * "hmu/AddUserHmu", and reports the outcome through the AslIsCreated event. The country comes from
 * a nested CountriesPopup whose callback writes into LblCountry, and the tap handlers keep gender
 * as "M" or "F". The _aslCreated flag links submitting and closing: after a successful post the
 * event fires with the record, and OnDisappearing then stays silent. Any other dismissal raises
 * the event with (null, false).
 */
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserAslCreate
    {
        /// <summary>
        /// Set true only after the server accepts the record, so OnDisappearing does not send a
        /// second, null notice.
        /// </summary>
        bool _aslCreated;
        public delegate void AslAdded(UserHmu userHmu, bool AslCreated);
        public event AslAdded AslIsCreated;

        public UserAslCreate()
        {
            InitializeComponent();
            // Male is the starting choice, so Asl_Sex is true and Asl_SexText is "M" unless the
            // female label is tapped.
            gender = "M";
            _aslCreated = false;
        }

        private void TxtKeyword_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        public async Task ClosePage()
        {
            try
            {
                // The stack is checked before popping, and any exception from PopAsync is
                // swallowed so callers carry on.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync(true);
                }
            }
            catch (Exception)
            {

            }
        }

        protected override void OnAppearing()
        {
        }

        protected override void OnDisappearing()
        {
            if (AslIsCreated != null && !_aslCreated)
                AslIsCreated(null, false);
        }

        private void CvCountries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // The checks read labels and show alerts, so they run on the UI thread.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // LblCountry still reading "Select" means CountriesPopup_TopicIsSelected never
                // reported a country.
                if (LblCountry.Text == "Select")
                {
                    await Application.Current.MainPage.DisplayAlert("Location Required!", "Select Country First", "Ok");
                    return;
                }
                if (TxtAge.Text == "")
                {
                    await Application.Current.MainPage.DisplayAlert("Age Required!", "Select Age First", "Ok");
                    return;
                }

                // An age of 12 sets isUnderAge, shows the warning and stops without posting. The
                // flag is never cleared, so a later submit with 20 still sends UnderAge = true.
                if(int.Parse(TxtAge.Text) < 13)
                {
                    isUnderAge = true;
                    await Application.Current.MainPage.DisplayAlert("Warning!", "Your age can't be less than 13. We have marked your account as underage even if you will change it.", "Ok");
                    return;
                }
               
                UserHmu userHmu = new UserHmu
                {
                    Asl_Age = int.Parse(TxtAge.Text),
                    Asl_Location = LblCountry.Text,
                    Asl_Sex = gender == "M",
                    UserId = new Guid(App.CurrentUserId),
                    Asl_SexText = gender,
                    TypeId = 0,
                    UnderAge = isUnderAge
                };

                // The post returns a bool. The event fires only on true, but the popup closes
                // either way.
                var IsSent = await LanberaApiClient.Instance.PostRequest<UserHmu, bool>($"hmu/AddUserHmu", userHmu);
                if (IsSent)
                {
                    _aslCreated = true;
                    AslIsCreated?.Invoke(userHmu, IsSent);
                }
                await ClosePage();
            });
        }

        private void OpenCountries_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    CountriesPopup ctr = new CountriesPopup();
                    ctr.IsRequired = true;

                    // The handler is attached before the popup is pushed, so the selection reaches
                    // this form.
                    ctr.TopicIsSelected += CountriesPopup_TopicIsSelected;

                    PopupNavigation.Instance.PushAsync(ctr);
                }
                catch (Exception ex)
                {

                }
            });
        }

        private void CountriesPopup_TopicIsSelected(string country, bool countrySelected)
        {
            // When no country is reported, the label keeps its current text and color.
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

        string gender;
        bool isUnderAge;
        private void TxtAge_TextChanged(object sender, TextChangedEventArgs e)
        {
            // "0" and "00" are shown in light gray. Any other text is shown in black.
            if(TxtAge.Text == "00" || TxtAge.Text == "0")
            {
                TxtAge.TextColor = Color.LightGray;
            }
            else
            {
                TxtAge.TextColor = Color.Black;
            }
        }
    }
}
