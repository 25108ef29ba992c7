// The host's start of a Forms page given by its type name: the Forms platform as 002's MainActivity sets it up, and a plain Application whose MainPage is that page.
using System;
using Android.App;
using Android.OS;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidHost
{
    public class FormsPageActivity : FormsAppCompatActivity
    {
        /// <summary>The page to show, and whether it goes in as the Detail of a plain MasterDetailPage.</summary>
        internal static Type Page;
        internal static bool AsDetail;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            Forms.SetFlags("CollectionView_Experimental");
            Forms.Init(this, bundle);
            Rg.Plugins.Popup.Popup.Init(this);
            FFImageLoading.Forms.Platform.CachedImageRenderer.Init(false);
            var page = (Page)Activator.CreateInstance(Page);
            LoadApplication(new Xamarin.Forms.Application
            {
                MainPage = AsDetail ? new MasterDetailPage { Master = new ContentPage { Title = "Menu" }, Detail = new NavigationPage(page) }
                    : page is FlyoutPage ? page : new NavigationPage(page)
            });
        }
    }
}
