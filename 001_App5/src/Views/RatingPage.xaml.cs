/*
 * Collects an application number, first and last name, profession, exam month and year, and birth
 * date. It checks these locally, then asks RestService for a result and opens ResultPage with it.
 * Professions come from the constructor, or from ListProfession on first appearance, and the
 * picker stays disabled until that list is bound. BtnRating_Clicked validates the form and hands
 * off to Go, which restores the button on every failure path and offers a retry only for the exact
 * "Connection Failed!" message.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RatingPage : ContentPage
    {
        RestService _restService = new RestService();
        /// <summary>
        /// The profession picker is bound to this collection, so a picker index selects the same
        /// element here, which the code building ProfessionCode relies on.
        /// </summary>
        public ObservableCollection<Profession> Professions;
        public ObservableCollection<ExamDates> ExamDatesA;
        Result result;

        public RatingPage()
        {
            InitializeComponent();
        }

        public RatingPage(ObservableCollection<Profession> ProfessionsA)
        {
            InitializeComponent();
            Professions = ProfessionsA;
        }


        protected override void OnAppearing()
        {
            // Unbinding and disabling first keeps the picker unusable while a load may still be
            // pending; it is re-enabled only once a non-null list is bound.
            pckProfession.ItemsSource = null;
            pckProfession.IsEnabled = false;
            // IsBusy stops a second load from starting if the page reappears while one is running.
            if (Professions == null && !IsBusy)
            {
                LoadProfession();
            }
            else
            {
                pckProfession.ItemsSource = Professions;
                pckProfession.IsEnabled = true;
            }
            txtAppNo.Text = "";
            txtFName.Text = "";
            txtLName.Text = "";
            pckMonth.SelectedIndex = -1;
            txtYear.Text = "";
            txtBDate.Date = DateTime.Now;
            btnRating.IsEnabled = true;
            btnRating.Text = "Verify";
        }

        /// <summary>
        /// Callers do not await this; choosing Retry after a null list calls the method again,
        /// sending a fresh request each time.
        /// </summary>
        private async void LoadProfession()
        {
            IsBusy = true;
            Professions = await _restService.ListProfession();
            IsBusy = false;
            if (Professions == null)
            {
                var Retry = await DisplayAlert("", "Connection Failed!", "Retry", "Cancel");
                if (Retry)
                {
                    LoadProfession();
                }

            }
            else
            {
                pckProfession.ItemsSource = Professions;
                pckProfession.IsEnabled = true;
            }
        }

        private void BtnRating_Clicked(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(txtFName.Text) ||
                string.IsNullOrWhiteSpace(txtLName.Text) ||
                pckProfession.SelectedIndex == -1 ||
                pckMonth.SelectedIndex == -1 ||
                string.IsNullOrWhiteSpace(txtYear.Text) ||
                string.IsNullOrWhiteSpace(txtAppNo.Text))
            {
                DisplayAlert("", "All fields are required", "Okay");
                return;
            }
            // Exactly six digits are required, so "12345" or "12a456" fails while "012345" passes.
            if (!System.Text.RegularExpressions.Regex.IsMatch(txtAppNo.Text, @"^\d{6}$"))
            {
                DisplayAlert("", "Input 6-digit Application number", "Okay");
                return;
            }
            // The four-digit match guarantees that Int32.Parse succeeds here.
            if (!System.Text.RegularExpressions.Regex.IsMatch(txtYear.Text, @"^\d{4}$") || Int32.Parse(txtYear.Text) == 0)
            {
                DisplayAlert("", "Input Full Year", "Okay");
                return;
            }

            // Disabling the button blocks repeat submissions while Go runs; Go re-enables it on
            // failure, and OnAppearing does so after returning from ResultPage.
            btnRating.IsEnabled = false;
            btnRating.Text = "Loading";
            string ProfessionCode = Professions.ElementAt(pckProfession.SelectedIndex).ProfessionCode;
            // Month index is zero-based, so +1 gives 1..12; the day is fixed at 1. Example: year
            // "2023" with "March" (index 2) gives 2023-03-01. A "0000" year is rejected above, so
            // this constructor only sees years it accepts.
            DateTime selectedDate = new DateTime(Int32.Parse(txtYear.Text), pckMonth.SelectedIndex + 1, 1);
            Go(txtAppNo.Text, txtFName.Text, txtLName.Text, ProfessionCode, selectedDate, txtBDate.Date);
        }

        public async void Go(string txtAppNo, string txtFName, string txtLName, string code, DateTime selectedDate, DateTime BDate)
        {
            IsBusy = true;
            result = await _restService.GetResult(txtAppNo, txtFName, txtLName, code, selectedDate, BDate);
            IsBusy = false;

            // A null result means no usable reply, while a non-null MessageR carries an error text
            // instead of data.
            if (result == null)
            {
                btnRating.IsEnabled = true;
                btnRating.Text = "Verify";
                await DisplayAlert("", "Cant Connect", "Okay");
            }
            else if (result.MessageR != null)
            {
                btnRating.IsEnabled = true;
                btnRating.Text = "Verify";
                // Retry reuses the same arguments, so the form values are not re-read.
                if (result.MessageR.Equals("Connection Failed!"))
                {
                    var Retry = await DisplayAlert("", result.MessageR, "Retry", "Cancel");
                    if (Retry)
                        Go(txtAppNo, txtFName, txtLName, code, selectedDate, BDate);
                }
                else
                {
                    await DisplayAlert("", result.MessageR, "Okay");
                }
            }
            else
            {
                // Only a result with a null MessageR reaches ResultPage.
                await Navigation.PushAsync(new ResultPage(result));
            }
        }
    }
}
