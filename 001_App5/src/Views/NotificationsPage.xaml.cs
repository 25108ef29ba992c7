/*
 * Shows the current user's recent notifications in a list, fetched from the API when the page is
 * built and again on pull-to-refresh. LoadData runs the request on the main thread, binds the
 * returned list and then stops the refresh spinner.
 */
using System;
using System.Collections.Generic;
using App5.ViewModelOperations;
using MvvmHelpers;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsPage : ContentPage
    {
        public NotificationsPage()
        {
            InitializeComponent();
            LoadData();
        }
        public void LoadData()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    lvNotItems.ItemsSource = null;
                    var itemSource =
                        await LanberaApiClient.Instance.GetRequest<List<SharedModel.sp_GetLastActivities_Result>>($"users/GetUserNots?UserId={App.CurrentUserId}", false);
                    lvNotItems.ItemsSource = itemSource;
                    // Runs only after the request returns, so the spinner stays visible for the
                    // whole load.
                    RviewRefresh.IsRefreshing = false;
                });
            }
            catch
            {
                
            }
        }

        private void RviewRefresh_Refreshing(object sender, EventArgs e)
        {
            // Reuses the same load path as the constructor.
            LoadData();
        }

        protected override void OnAppearing()
        {
         
          
        }

       
    }
}
