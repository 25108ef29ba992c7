/*
 * Runs the landscape start screen: it plays background music, shows a banner ad, and wires four
 * buttons to dialogs or to starting the game activity. The difficulty dialog is built once in
 * OnCreate and only hidden and shown again, so the radio choice made in it is still there when the
 * start button reads it. Starting the game turns that choice into the static hards value, then
 * releases the shared player before launching gamemain. A fourth button shows one of two dialogs,
 * depending on whether the device is connected, and from the connected one can open a store page.
 */
using System;

using Android.App;
using Android.Media;
using Android.OS;
using Android.Views;
using Android.Widget;
using System.IO;
using Plugin.Connectivity;
using Android.Content;
using Android.Gms.Ads;
using Android.Net;

namespace App5
{
    [Activity(Label = "من سيربح المليون 2022", MainLauncher = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, ScreenOrientation = Android.Content.PM.ScreenOrientation.Landscape)]
    public class MainActivity : Activity
    {
        /// <summary>
        /// Static, so the single player stays reachable through the class; OnPause and the start
        /// button both release and dispose it.
        /// </summary>
        public static MediaPlayer mp;
        Dialog hardness;
        Dialog thanks;
        Dialog trwi;
       /// <summary>
       /// Difficulty chosen on this screen: 0 for the ezy radio button, 2 for hard, 1 when neither
       /// is checked.
       /// </summary>
       public static int hards;
        public StreamReader sre;
        public StreamReader sg;
        /// <summary>
        /// First-resume flag: 0 until OnResume creates and starts the player, then 1 for every
        /// later resume.
        /// </summary>
        private int i;
        AdView mAdView;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            ActionBar.Hide();
            thanks = new Dialog(this);
            trwi = new Dialog(this);
            hardness = new Dialog(this);
            // The layout is set only here, so each show of this dialog reuses the same radio
            // buttons and keeps their checked state.
            hardness.SetContentView(Resource.Layout.hardness);
            i = 0;

            hardness.Window.AddFlags(WindowManagerFlags.Fullscreen);
            hardness.FindViewById<Button>(Resource.Id.ok).Click += MainActivity_Click3;

            hardness.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);

            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.main);
            Window.AddFlags(WindowManagerFlags.Fullscreen);

            FindViewById<Button>(Resource.Id.buttonhrd).Click += MainActivity_Click2;
            FindViewById<Button>(Resource.Id.buttongm).Click += MainActivity_Click;
            FindViewById<Button>(Resource.Id.buttonout).Click += MainActivity_Click1;
            FindViewById<Button>(Resource.Id.buttonblc).Click += Gamemain_Click11;
            ShowAdsBanner();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Only the first resume creates the player; resumes after a pause skip this block and
            // create no new player.
            if (i == 0)
            {
                mp = MediaPlayer.Create(this, Resource.Raw.we);
                mp.Start();
                i = 1;
            }
        }
        private void ShowAdsBanner()
        {
            mAdView = FindViewById<AdView>(Resource.Id.adViewmain);
            AdRequest adRequest = new AdRequest.Builder().Build();
            mAdView.LoadAd(adRequest);
        }
        public void sesc()
        {

        }
        private void MainActivity_Click2(object sender, EventArgs e)
        {
            hardness.Show();
        }

        private void MainActivity_Click3(object sender, EventArgs e)
        {

            // Cancel only hides the dialog, so MainActivity_Click can still read the radio buttons
            // afterwards.
            hardness.Cancel();
        }

        private void MainActivity_Click1(object sender, EventArgs e)
        {
            OnBackPressed();
        }
        private void MainActivity_Click(object sender, EventArgs e)
        {

            // Checks ezy first, then hard. Example: if only hard is checked, hards becomes 2; with
            // neither checked, the else branch gives 1.
            if (hardness.FindViewById<RadioButton>(Resource.Id.ezy).Checked == true)
            {
              hards=0;
            }
            else if (hardness.FindViewById<RadioButton>(Resource.Id.hard).Checked == true)
            {
               hards=2;
            }
            else
            {
                 hards=1;
            }

            // Any exception from Release or Dispose is caught and ignored, so gamemain still
            // starts.
            try
            {
                mp.Release();
                mp.Dispose();

            }
            catch (Exception w)
            {

            }
            Intent trt = new Intent(this, typeof(gamemain));
            StartActivity(trt);
        }

        protected override void OnPause()
        {
            base.OnPause();

            // Releases the player whenever the activity is paused, and ignores any exception from
            // a player that cannot be released.
            try
            {
                mp.Release();
                mp.Dispose();

            }
            catch (Exception w)
            {

            }

        }

        private void Gamemain_Click11(object sender, EventArgs e)
        {
            // The connectivity state picks the dialog layout: the online layout has exit and
            // install buttons, the offline one has a message and an exit button.
            if (CrossConnectivity.Current.IsConnected)
            {
               
                thanks.SetContentView(Resource.Layout.msopened);
                ActionBar.Hide();
                thanks.Window.AddFlags(WindowManagerFlags.Fullscreen);

                thanks.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                thanks.Show();
                // The handlers are attached after Show, each time this branch runs.
                thanks.FindViewById<Button>(Resource.Id.exitopened).Click += MainActivity_Click4;
                thanks.FindViewById<Button>(Resource.Id.installitop).Click += MainActivity_Click5;
                thanks.FindViewById<Button>(Resource.Id.installitop2).Click += MainActivity_Click5;
            }
            else
            {
                thanks.SetContentView(Resource.Layout.msnoconnections);
                ActionBar.Hide();
                thanks.Window.AddFlags(WindowManagerFlags.Fullscreen);

                thanks.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
                thanks.FindViewById<TextView>(Resource.Id.textView5).Text = "تحقق من اتصالك بالشبكة !";
                thanks.Show();
                thanks.FindViewById<Button>(Resource.Id.notexit).Click += MainActivity_Click4;



            }
        }

        private void MainActivity_Click5(object sender, EventArgs e)
        {
            thanks.Cancel();
            // Hides the dialog, then opens the store page URI with a view intent.
            var uri = Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=com.example.otherapp");
            var intent = new Intent(Intent.ActionView, uri);
            StartActivity(intent);

            // After launching the view intent, this shows the separate trwi dialog on this
            // activity.
            trwi.SetContentView(Resource.Layout.exitfrommain);
            ActionBar.Hide();
            trwi.Window.AddFlags(WindowManagerFlags.Fullscreen);

            trwi.Window.SetBackgroundDrawableResource(Android.Resource.Color.Transparent);
            trwi.Show();
        }
        private void MainActivity_Click4(object sender, EventArgs e)
        {
            thanks.Cancel();
        }
    }
}
