/*
 * Fetches the current user's points details from the API each time the page appears, shows the
 * item list and the whole-number total, and stores that total locally by saving the UserLocalInfo
 * table.
 */
using App5.LocalDB;
using App5.ViewModelOperations;
using SharedModel;
using System;
using Xamarin.Forms.Xaml;
namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PointsPage
    {
        public PointsPage()
        {
            try
            {
                InitializeComponent();

           }
            catch(Exception)
            {

            }
        }


        protected override void OnAppearing()
        {
            try
            {
                GetPointsDetails();

            }
            catch
            {

            }

            
        }

        public void GetPointsDetails()
        {
            // The async lambda is queued on the UI thread, so the list and label can be set after
            // the await.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {

                try
                {



                    // If the request or any later step throws, the empty catch leaves the page
                    // showing its previous contents.
                    PointsDetail pointsDetail = await LanberaApiClient.Instance.GetRequest<PointsDetail>("users/GetUserPointsDetails?userID=" + App.CurrentUserId, false);




                    lvPoints.ItemsSource = pointsDetail.PointsItems;
                    LblPoints.Text = $"{(int)pointsDetail.Points.Value} Points";
                    App.CurrentAndroidOptions.Points = (int)pointsDetail.Points.Value;
                    // The total set into App.CurrentAndroidOptions above is saved here under
                    // UserLocalInfo.
                    App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);

                }
                catch
                {
                }
            });

           
        }
    }
}
