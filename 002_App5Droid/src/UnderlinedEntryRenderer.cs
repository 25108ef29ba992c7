/*
 * Tints the native EditText background of UnderlinedEntry light gray, so its underline shows in
 * that color, and adds a 10 px left padding. The tint mechanism depends on the Android version.
 * Exceptions raised during setup are caught and dropped.
 */
using Android.Content;
using Android.Runtime;
using App5.CustomControls;
using App5.Droid;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(
typeof(UnderlinedEntry), typeof(UnderlinedEntryRenderer))]
namespace App5.Droid
{
    public class UnderlinedEntryRenderer : EntryRenderer
    {
        public UnderlinedEntryRenderer(Context context)
        : base(context)
        { }
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Entry> e)
        {
            try
            {
                base.OnElementChanged(e);
                if (Control != null && e.NewElement != null)
                {
                    // View.BackgroundTintList arrived in API 21 (Android 5.0). Older versions
                    // color the background drawable directly with a SrcAtop filter, which keeps
                    // the underline's shape and changes only its color.
                    if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
                    {
                        Control.BackgroundTintList = Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.LightGray);
                        // SetPadding takes raw pixels and sets all four sides, so the top, right
                        // and bottom padding become 0.
                        Control.SetPadding(10, 0, 0, 0);
                    }
                    else
                    {
                        Control.Background.SetColorFilter(Android.Graphics.Color.LightGray, Android.Graphics.PorterDuff.Mode.SrcAtop);
                        Control.SetPadding(10, 0, 0, 0);
                    }
                }
            }
            catch (Exception ee)
            {

            }
        }
    }
}
