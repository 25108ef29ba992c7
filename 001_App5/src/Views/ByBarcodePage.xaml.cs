/*
 * Lets the user scan a barcode and look up the matching license. The button opens a scanner page;
 * a scan result closes it and passes the text to Go, which calls RestService.Search and then shows
 * an alert or opens ResultPage. The button is disabled while the lookup runs.
 */
using App5.ViewModels;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ZXing.Mobile;
using ZXing.Net.Mobile.Forms;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ByBarcodePage : ContentPage
    {
        App5.Users user;
        RestService _restService = new RestService();
        HttpClient _Client = new HttpClient();

        public ByBarcodePage()
        {
            InitializeComponent();
        }

        async void BtnByBarcode_Clicked(object sender, EventArgs e)
        {
            var scanPage = new ZXingScannerPage();
            await Navigation.PushAsync(scanPage);

            scanPage.OnScanResult += (result) =>
            {
                // Scanning is stopped before the page is popped, and UI work is queued onto the
                // main thread because the scan handler may run elsewhere.
                scanPage.IsScanning = false;
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PopAsync();
                    btnByBarcode.IsEnabled = false;
                    btnByBarcode.Text = "Loading";
                    Go(result.Text);
                });

            };
        }

        public async void Go(string barcode)
        {
            user = await _restService.Search(barcode);
            // A null user or a set Message shows an alert; only a reply with no Message opens the
            // result page.
            if (user == null)
            {
                await DisplayAlert("Alert", "Cant Connect", "Okay");
            }
            else if (user.Message != null)
            {
                await DisplayAlert("Alert", user.Message, "Okay");
            }
            else
            {
                await Navigation.PushAsync(new ResultPage("byLicense", user));
            }
            btnByBarcode.IsEnabled = true;
            btnByBarcode.Text = "Scan";
        }
    }
}
