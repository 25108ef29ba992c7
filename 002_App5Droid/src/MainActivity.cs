/*
 * Launcher activity that boots the Xamarin.Forms app and hosts its Android-side services. OnCreate
 * sets up the theme, Forms, plugins, Firebase and AppCenter. It then gathers device facts into
 * AndroidOptions, hands them to the App, and forwards any notification extras from the launch
 * intent. The static Instance lets other classes, such as the photo picker, start activities
 * through it. A one-minute timer and OnTrimMemory both clear the image cache and force a garbage
 * collection.
 */
using System;

using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using System.Net.NetworkInformation;
using Android.Net;
using Android.Gms.Common;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;


using Android.Util;
using Android.Accounts;
using App5.Code;
using Android.Gms.Common.Apis;
using System.Threading.Tasks;

using Application = Android.App.Application;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Gms.Ads;
using App5.Droid;
using XamarinBackgroundKit.Android;
using Rg.Plugins.Popup;
using System.Security.Cryptography.X509Certificates;
using FFImageLoading.Forms.Platform;
using FFImageLoading.Forms;
using System.Threading;
using Firebase.Iid;
using Firebase;
using Firebase.Analytics;
using Android.Gms.Ads.Rewarded;
using Firebase.Messaging;
using App5.CustomControls;
using App5.LocalDB;
using SharedModel;
using System.Text;
using System.Timers;
using FFImageLoading;
using Android.Provider;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
namespace App5.Droid
{
    [Activity(Label = "Lanbera", Icon = "@drawable/icon", Theme = "@style/splashscreen", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]

    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {

        /// <summary>
        /// Raises Elapsed on a thread-pool thread, not the UI thread.
        /// </summary>
        System.Timers.Timer _timer;
        public static MainActivity Instance { get; private set; }

        /// <summary>
        /// True only during a base DispatchTouchEvent call made while chatting. CurrentFocus reads
        /// it.
        /// </summary>
        bool _lieAboutCurrentFocus;

        public FirebaseAnalytics CurrentFirebaseAnalytics { get; set; }
        public RewardedAd CurrentRewardedAd { get; set; }
        public bool RewardedAdIsLoading { get; set; }
        public bool RewardedAdOpenWhenFinishLoading { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            RewardedAdIsLoading = false;
            RewardedAdOpenWhenFinishLoading = false;
            // Assigned first so that code reached during startup can already find this activity.
            Instance = this;



            // Replaces the splash theme from the Activity attribute with the main one. It must run
            // before base.OnCreate to take effect.
            SetTheme(Resource.Style.MainTheme);
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                Window.SetStatusBarColor(Android.Graphics.Color.Black);
            }
            // FormsAppCompatActivity reads these layouts during base.OnCreate, so they are
            // assigned first.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;
            base.OnCreate(bundle);
            // Flags must be set before Forms.Init, and the plugin inits that follow need Forms to
            // be initialized.
            Forms.SetFlags("CollectionView_Experimental");
            Forms.Init(this, bundle);
            BackgroundKit.Init();
            Rg.Plugins.Popup.Popup.Init(this);
           

            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(false);

            var r = new FFImageLoading.Forms.Platform.CachedImageRenderer(this);
            FirebaseApp.InitializeApp(Application.Context);
            CurrentFirebaseAnalytics = FirebaseAnalytics.GetInstance(Application.Context);
            // Screen size is converted from pixels to density-independent units and truncated; for
            // example, 1080 px at density 2.75 gives 392. GetPlayServicesStatus may also finish
            // the activity here.
            AndroidOptions androidOptions = new AndroidOptions
            {
                PhoneID = Settings.Secure.GetString(ApplicationContext.ContentResolver, Settings.Secure.AndroidId),
                CurrentScreenWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density),
                CurrentScreenHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density),
                GooglePlayServicesStatus = GetPlayServicesStatus()

            };

            _timer = new System.Timers.Timer();
            // 60000 ms, so the cleanup runs once a minute while the timer is enabled.
            _timer.Interval = 60000;
            _timer.Elapsed += _timer_Elapsed;
            _timer.Enabled = true;

            var cu = Application.Context.Resources.Configuration.Locale.Language;

            AppCenter.Start("YOUR_APPCENTER_SECRET",
                   typeof(Analytics), typeof(Crashes));
            // Runs after all initialization, so the shared App starts with Forms, plugins and
            // analytics ready.
            LoadApplication(new App(androidOptions));
            // Forwards extras of the launching intent, if any. Intents arriving while the activity
            // runs come through OnNewIntent.
            CreateNotificationFromIntent(this.Intent);
          
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Drops FFImageLoading's in-memory bitmaps, then forces a blocking collection of every
            // generation.
            ImageService.Instance.InvalidateMemoryCache();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);


            // Request code 1 is the one PhotoGalleryAndroid uses for its chooser. A cancelled pick
            // or an empty result is ignored.
            if (requestCode == 1 && resultCode == Android.App.Result.Ok && data.Data != null)
            {
                var uri = data.Data;
                var orient = getOrientation(uri);
                new BitmapWorkerTask(ContentResolver, uri).Execute(orient);
            }





        }

        public int getOrientation(global::Android.Net.Uri photoUri)
        {
            // Asks the content provider for the image's "orientation" column.
            global::Android.Database.ICursor cursor = ((global::Android.Content.Context)Application).ApplicationContext.ContentResolver.Query(photoUri, new String[] { "orientation" }, null, null, null);

            // Zero or several matching rows give -1.
            if (cursor.Count != 1)
            {
                //deal with error conditions
                return -1;
            }

            cursor.MoveToFirst();
            return cursor.GetInt(0);
        }

        public string GetPlayServicesStatus()
        {
            var result = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
            if (result != ConnectionResult.Success)
            {
                // A resolvable problem returns the SDK's readable error text, and the app keeps
                // running.
                if (GoogleApiAvailability.Instance.IsUserResolvableError(result))
                    return GoogleApiAvailability.Instance.GetErrorString(result);
                else
                {
                    // An unresolvable error ends the activity, but the message is still returned
                    // for AndroidOptions.
                    Finish();
                    return "This device is not supported";
                }
            }
            else
                return "Google Play Services is available.";
        }


        void ConfigureFireBase()
        {

            Task.Run(() =>
            {
                FirebaseInstanceId.Instance.DeleteInstanceId();
            });
        }

        public override bool DispatchTouchEvent(MotionEvent ev)
        {

            // While chatting, base dispatch runs with CurrentFocus reporting null, so touch
            // handling that consults the focused view finds none.
            if (App.IsChatting)
            {
                _lieAboutCurrentFocus = true;
                var result = base.DispatchTouchEvent(ev);
                _lieAboutCurrentFocus = false;
                return result;


            }
            else
            {


                return base.DispatchTouchEvent(ev);
            }
        }



        public override Android.Views.View CurrentFocus
        {
            get
            {
                if (_lieAboutCurrentFocus)
                    return null;
                else
                    return base.CurrentFocus;
            }
        }

        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            // Same cleanup as the timer, run when the system signals memory pressure and before
            // the base handler.
            ImageService.Instance.InvalidateMemoryCache();
            GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
            base.OnTrimMemory(level);
        }






        protected override void OnNewIntent(Intent intent)
        {
            CreateNotificationFromIntent(intent);
        }

        void CreateNotificationFromIntent(Intent intent)
        {
            // Any intent with extras qualifies, and missing keys leave fields null.
            if (intent?.Extras != null)
            {
                NotificationEventArgs eventArgs = new NotificationEventArgs()
                {
                    Title = intent.Extras.GetString("title"),
                    Message = intent.Extras.GetString("message"),
                    Icon = intent.Extras.GetString("icon"),
                    Tag = intent.Extras.GetString("tag")



                };

                DependencyService.Get<INotificationManager>().ReceiveNotification(eventArgs);
            }
        }
    }
}
