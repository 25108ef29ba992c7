/*
 * A Xamarin.Forms page that verifies a license, either from a typed 7-digit number, a date and a
 * profession chosen in a picker, or from a scanned barcode. The profession list comes from the
 * constructor or is fetched through RestService when the page appears. Each verify path disables
 * both buttons and calls a Go overload. Go awaits RestService.Search, then shows an alert (with a
 * retry option on "Connection Failed!") or pushes ResultPage with the returned user.
 */
using App5.ViewModels;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Net.Mobile.Forms;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ByLicensePage : ContentPage
    {
        /// <summary>
        /// One service instance serves the profession load and both search overloads.
        /// </summary>
        RestService _restService = new RestService();
        /// <summary>
        /// Stays null until passed in or loaded; the picker's SelectedIndex is used as an index
        /// into this same collection.
        /// </summary>
        public ObservableCollection<Profession> Professions;
        /// <summary>
        /// Holds the latest search result and is overwritten by every Go call.
        /// </summary>
        App5.Users user;
        public ByLicensePage()
        {
            InitializeComponent();
        }
        public ByLicensePage(ObservableCollection<Profession> ProfessionsA)
        {
            InitializeComponent();
            Professions = ProfessionsA;
        }
        /// <summary>
        /// Runs each time the page is shown, including on return from ResultPage, so the form and
        /// button labels are reset here. The picker stays disabled until a profession list is
        /// available.
        /// </summary>
        protected override void OnAppearing()
        {
            pckProfession.ItemsSource = null;
            pckProfession.IsEnabled = false;
            if (Professions == null && !IsBusy)
            {
                LoadProfession();
            }
            else
            {
                pckProfession.ItemsSource = Professions;
                pckProfession.IsEnabled = true;
            }
            txtLicense.Text = "";
            txtDate.Date = DateTime.Now;
            btnByLicense.IsEnabled = true;
            btnByBarcode.IsEnabled = true;
            btnByLicense.Text = "Verify";
        }
        void BtnByLicense_Clicked(object sender, EventArgs e)
        {
            // Empty fields are checked before format. For example, "123456" passes this check but
            // fails the 7-digit pattern below, while "1234567" passes both.
            if (string.IsNullOrWhiteSpace(txtLicense.Text) || pckProfession.SelectedIndex == -1)
            {
                DisplayAlert("", "All fields are required", "Okay");
            }
            else if (!Regex.IsMatch(txtLicense.Text, @"^\d{7}$"))
            {
                DisplayAlert("", "Input 7-digid License number", "Okay");
            }
            else
            {
                // The buttons are disabled before the search starts so another tap cannot begin a
                // parallel search. Go turns them back on along its failure paths.
                btnByLicense.IsEnabled = false;
                btnByBarcode.IsEnabled = false;
                btnByLicense.Text = "Loading";
                // Indexing works because the picker's ItemsSource is this same Professions
                // collection.
                string Pcode = Professions.ElementAt(pckProfession.SelectedIndex).ProfessionCode;
                Go(txtLicense.Text, txtDate.Date, Pcode);
            }
        }
        async void BtnByBarcode_Clicked(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage() { Title = "Scanning" };
            await Navigation.PushAsync(scanPage);
            scanPage.OnScanResult += (result) =>
            {
                // Scanning is stopped before the main-thread work so the scanner page stops
                // handling frames while it is popped.
                scanPage.IsScanning = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    btnByLicense.IsEnabled = false;
                    btnByBarcode.IsEnabled = false;
                    btnByBarcode.Text = "Loading";
                    Go(result.Text);
                });
            };
        }
        /// <summary>
        /// A null result is reported as no connection, and a non-null Message is shown as the
        /// service's error. On "Connection Failed!", Retry calls this method again with the same
        /// arguments. On success the buttons stay disabled with "Loading" until OnAppearing resets
        /// them.
        /// </summary>
        public async void Go(string _License, DateTime _Date, string _code)
        {
            IsBusy = true;
            user = await _restService.Search(_License, _Date, _code);
            IsBusy = false;
            if (user == null)
            {
                await DisplayAlert("", "Cant Connect", "Okay");
                btnByLicense.IsEnabled = true;
                btnByBarcode.IsEnabled = true;
                btnByLicense.Text = "Verify";
            }
            else if (user.Message != null)
            {
                if (user.Message.Equals("Connection Failed!"))
                {
                    if (await DisplayAlert("", user.Message, "Retry", "Cancel"))
                    {
                        Go(_License, _Date, _code);
                    }
                }
                else
                {
                    await DisplayAlert("", user.Message, "Okay");
                }
                btnByLicense.IsEnabled = true;
                btnByBarcode.IsEnabled = true;
                btnByLicense.Text = "Verify";
            }
            else
            {
                await Navigation.PushAsync(new ResultPage("byLicense", user));
            }
        }
        /// <summary>
        /// Unlike the license overload, this one re-enables both buttons and restores the scan
        /// label after every outcome, including the success push.
        /// </summary>
        public async void Go(string barcode)
        {
            IsBusy = true;
            user = await _restService.Search(barcode);
            IsBusy = false;
            if (user == null)
            {
                await DisplayAlert("", "Cant Connect", "Okay");
            }
            else if (user.Message != null)
            {
                if (user.Message.Equals("Connection Failed!"))
                {
                    if (await DisplayAlert("", user.Message, "Retry", "Cancel"))
                    {
                        Go(barcode);
                    }
                }
                else
                {
                    await DisplayAlert("", user.Message, "Okay");
                }
            }
            else
            {
                await Navigation.PushAsync(new ResultPage("byLicense", user));
            }
            btnByBarcode.IsEnabled = true;
            btnByLicense.IsEnabled = true;
            btnByBarcode.Text = "Scan Barcode";
        }
        /// <summary>
        /// Asks again by calling itself each time the user picks Retry. If the user cancels,
        /// Professions stays null, so the next OnAppearing tries the load again.
        /// </summary>
        async void LoadProfession()
        {
            IsBusy = true;
            Professions = await _restService.ListProfession();
            IsBusy = false;
            if (Professions == null)
            {
                if (await DisplayAlert("", "Connection Failed!", "Retry", "Cancel"))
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
    }
}
