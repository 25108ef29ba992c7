/*
 * Shows the RowVaccineChild layout and looks up its ListView, without giving it an adapter or any
 * data.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace App5
{
    [Activity(Label = "Activity1")]			
    public class Activity1 : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.RowVaccineChild);
            ListView list1 = FindViewById<ListView>(Resource.Id.ListView3);
        }
    }
}
