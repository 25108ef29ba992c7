/*
 * A search page that takes a first name, a last name and a profession, looks up a matching user
 * through RestService and opens ResultPage for them. The profession list comes either from the
 * constructor or from a fetch the first time the page appears. The picker stays disabled until
 * that list is bound. While a search runs, the button is disabled and reads "Loading". It returns
 * to "Verify" whenever the search ends without a result page.
 */
using App5.Classes;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ByNamePage : ContentPage
    {
        /// <summary>
        /// Null until the constructor or LoadProfession sets it; it is also the picker's
        /// ItemsSource, so its order matches the picker's SelectedIndex.
        /// </summary>
        public ObservableCollection<Profession> Professions;
        RestService _restService = new RestService();
        private App5.Users user;

        public ByNamePage()
        {
            InitializeComponent();
        }

        public ByNamePage(ObservableCollection<Profession> ProfessionsA)
        {
            InitializeComponent();
            Professions = ProfessionsA;
        }

        #region Events

        protected override void OnAppearing()
        {
            // Unbinding and disabling the picker here means no index can be chosen before a list
            // is bound.
            pckProfession.ItemsSource = null;
            pckProfession.IsEnabled = false;

            // IsBusy keeps a reappearing page from starting a second fetch while one is still
            // running.
            if (Professions == null && !IsBusy)
                LoadProfession();
            else
            {
                pckProfession.ItemsSource = Professions;
                pckProfession.IsEnabled = true;
            }

            txtFName.Text = "";
            txtLName.Text = "";
            btnByName.IsEnabled = true;
            btnByName.Text = "Verify";
        }

        private void BtnByName_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFName.Text) || string.IsNullOrWhiteSpace(txtLName.Text) || pckProfession.SelectedIndex == -1)

            {
                DisplayAlert("", "All fields are required", "Okay");
                return;
            }

            btnByName.IsEnabled = false;
            btnByName.Text = "Loading";
            // The index maps straight into Professions because the same collection feeds the
            // picker, so index 2 gives the third profession's code.
            string selected = Professions.ElementAt(pckProfession.SelectedIndex).ProfessionCode;
            Go(txtFName.Text, txtLName.Text, selected);
        }

        #endregion

        public async void Go(string txtFName, string txtLName, string selected)
        {
            IsBusy = true;
            user = await _restService.Search(txtFName, txtLName, selected);
            IsBusy = false;
            // A null user means no usable response, while a non-null Message carries the server's
            // error text; only when neither holds does navigation happen.
            if (user == null)
            {
                btnByName.IsEnabled = true;
                btnByName.Text = "Verify";
                await DisplayAlert("", "Cant Connect", "Okay");
            }
            else if (user.Message != null)
            {
                btnByName.IsEnabled = true;
                btnByName.Text = "Verify";
                if (user.Message.Equals("Connection Failed!"))
                {
                    // Retry re-runs the same search with the original inputs; the button has
                    // already been restored above.
                    if (await DisplayAlert("", user.Message, "Retry", "Cancel"))
                        Go(txtFName, txtLName, selected);
                }
                else
                    await DisplayAlert("", user.Message, "Okay");
            }
            else
                await Navigation.PushAsync(new ResultPage("byName", user));
        }

        private async void LoadProfession()
        {
            IsBusy = true;
            Professions = await _restService.ListProfession();
            IsBusy = false;
            // Cancel leaves the picker disabled until the next OnAppearing starts another fetch.
            if (Professions == null)
            {
                if (await DisplayAlert("", "Connection Failed!", "Retry", "Cancel"))
                    LoadProfession();
            }
            else
            {
                pckProfession.ItemsSource = Professions;
                pckProfession.IsEnabled = true;
            }
        }
    }
}
