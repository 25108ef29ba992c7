/*
 * After base setup, makes the native EditText's underline transparent, choosing the mechanism by
 * API level. Any exception is caught, so styling errors do not propagate.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using App5.Droid;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(App5.CustomControls.NotUnderlinedEntry), typeof(NotUnderlinedEntryRenderer))]
namespace App5.Droid
{
    /// <summary>
    /// Removes the underline from every NotUnderlinedEntry and adds a small left padding.
    /// </summary>
    public class NotUnderlinedEntryRenderer : EntryRenderer
    {
        public NotUnderlinedEntryRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            try
            {
                base.OnElementChanged(e);
                // Nothing to style while there is no native control or no new element.
                if (Control == null || e.NewElement == null)
                {
                    return;
                }

                if ((int)Build.VERSION.SdkInt >= 21)
                {
                    // From API 21 the underline follows the background tint, so a transparent tint
                    // hides it.
                    Control.BackgroundTintList = ColorStateList.ValueOf(Android.Graphics.Color.Transparent);
                    // Padding is in raw pixels: 10 px on the left only.
                    Control.SetPadding(10, 0, 0, 0);
                }
                else
                {
                    Control.Background.SetColorFilter(Android.Graphics.Color.Transparent, PorterDuff.Mode.SrcAtop);
                    Control.SetPadding(10, 0, 0, 0);
                }
            }
            catch (Exception) { }

        }
    }
}
