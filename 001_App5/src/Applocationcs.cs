/*
 * Shows the ApplocationChild layout with a single button. Each click opens a fixed web address
 * through an ACTION_VIEW intent, which Android hands to an app that can display that link.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using Java.Net;

namespace App5
{
    [Activity(Label = "")]			
    public class Applocationcs : Activity
    {
        

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ApplocationChild);
            Button btn1 = FindViewById<Button>(Resource.Id.btnbk);
           
            btn1.Click += delegate
            {
                Android.Net.Uri uri1 = Android.Net.Uri.Parse("http://kids.example/");
                Intent intent1 = new Intent(Intent.ActionView, uri1);
                StartActivity(intent1);
            };
        }


    }
}
