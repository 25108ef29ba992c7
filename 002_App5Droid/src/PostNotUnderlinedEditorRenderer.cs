/*
 * Styles PostNotUnderlinedEditor as a bordered white text box. It gets a light-gray hint, 15 px
 * padding and a minimum height of 200 px. A 1 px rectangular border in RGB 221,219,0 replaces the
 * default underlined background.
 */
using Android.Content;
using Android.Graphics.Drawables;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Fr.Arnaudguyon.Xmltojsonlib;
using Android.OS;
using Android.Widget;
using Xamarin.Forms;

[assembly: ExportRenderer(
typeof(PostNotUnderlinedEditor), typeof(PostNotUnderlinedEditorRenderer))]
namespace App5.Droid
{
    public class PostNotUnderlinedEditorRenderer : EditorRenderer
    {
        public PostNotUnderlinedEditorRenderer(Context context)
        : base(context)
        { }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            var nativeEditText = e.NewElement;
            var customNativeEditText
            = (PostNotUnderlinedEditor)Element;
            if (Control != null)
            {
                nativeEditText.BackgroundColor = Xamarin.Forms.Color.White;
                Control.SetHintTextColor(Android.Graphics.Color.LightGray);
                Control.SetPadding(15, 15, 15, 15);
                // The value is in pixels and is only a floor; the box still grows when its text or
                // the layout needs more height.
                Control.SetMinimumHeight(200);

                // The drawable is a rectangle by default, so the 1 px stroke frames all four
                // sides.
                var gd = new GradientDrawable();
                gd.SetStroke(1, new Android.Graphics.Color(221, 219, 0));
                Control.SetBackgroundDrawable(gd);
            }
        }
    }
}
