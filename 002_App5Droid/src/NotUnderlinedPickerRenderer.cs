/*
 * Restyles the native picker field for NotUnderlinedPicker. It gets a transparent Forms
 * background, a dark-gray hint and a single line of text centered both ways. A GradientDrawable
 * replaces the default underlined background and draws a 2 px light-gray rectangular border.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Forms.Platform.Android;


[assembly: Xamarin.Forms.ExportRenderer(typeof(NotUnderlinedPicker), typeof(NotUnderlinedPickerRenderer))]
namespace App5.Droid
{
    public class NotUnderlinedPickerRenderer : PickerRenderer
    {
        public NotUnderlinedPickerRenderer(Context context)
        : base(context)
        { }
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Picker> e)
        {
            base.OnElementChanged(e);
            var nativeEditText = e.NewElement;
            var customNativeEditText
            = (NotUnderlinedPicker)Element;
            if (Control != null)
            {
                nativeEditText.BackgroundColor = Xamarin.Forms.Color.Transparent;
                // ColorStateList.ValueOf applies the single RGB color 61,61,61 to every state, so
                // the hint keeps this color whether focused or not.
                Control.SetHintTextColor(Android.Content.Res.ColorStateList.ValueOf(
                 new Android.Graphics.Color(61, 61, 61)));
                Control.SetSingleLine(true);
                Control.Gravity = GravityFlags.CenterVertical | GravityFlags.CenterHorizontal;

                // GradientDrawable defaults to a rectangle, so the stroke outlines all four sides
                // instead of drawing an underline.
                var gd = new GradientDrawable();
                gd.SetStroke(2, Android.Graphics.Color.LightGray);

                Control.SetBackgroundDrawable(gd);
            }
        }
    }
}
