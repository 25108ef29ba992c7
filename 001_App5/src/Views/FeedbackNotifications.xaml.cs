/*
 * Shows the current user's local notifications in a list, reloading them from the API whenever the
 * page appears.
 */
using App5.ViewModelOperations;

using SharedModel;

using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FeedbackNotifications : ContentPage
    {
        private int pageNo =1;
        public FeedbackNotifications()
        {
            InitializeComponent();
        }
     
        public void LoadData()
        {
            try
            {
                // The request and the control updates run inside a main-thread callback, so
                // ItemsSource and IsRefreshing are set on the UI thread.
                Device.BeginInvokeOnMainThread(async () =>
                         {
                         var data = await LanberaApiClient.Instance.GetRequest<List<UserLocalNotification>>("Posts/GetLocalNotifications?userId=" + App.CurrentUserId , false);

                         // A null result counts as a failed request: the spinner stops, an alert
                         // is shown, and the list keeps its previous items.
                         if (data == null)
                         {
                             RviewRefresh.IsRefreshing = false;
                             await DisplayAlert("Error!", "Error occurred please try again later.", "Ok");
                             return;
                         }

                         lvNotItems.ItemsSource = data;
                         RviewRefresh.IsRefreshing = false;
                     });
            }
            catch
            {
            }
        }
        private  void RviewRefresh_Refreshing(object sender, EventArgs e)
        {
        }
        protected override void OnAppearing()
        {
            // This runs on every appearance, so returning to the page refetches the list.
            LoadData();
        }
    }
}
