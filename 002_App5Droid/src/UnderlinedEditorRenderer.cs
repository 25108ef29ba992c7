/*
 * Gives UnderlinedEditor a transparent Forms background and a hint in RGB 221,219,0, the same
 * color as its border. A GradientDrawable replaces the native EditText background and its
 * underline with a 1 px rectangular stroke, which outlines all four sides rather than only the
 * bottom.
 */
using Android.Content;
using Android.Graphics.Drawables;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Android.Graphics;
using Fr.Arnaudguyon.Xmltojsonlib;

[assembly: ExportRenderer(
typeof(UnderlinedEditor), typeof(UnderlinedEditorRenderer))]
namespace App5.Droid
{
    public class UnderlinedEditorRenderer : EditorRenderer
    {
        public UnderlinedEditorRenderer(Context context)
        : base(context)
        { }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            var nativeEditText = e.NewElement;
            var customNativeEditText
            = (UnderlinedEditor)Element;
            if (Control != null)
            {
                nativeEditText.BackgroundColor = Xamarin.Forms.Color.Transparent;
                // ColorStateList.ValueOf applies one color to every state, so the hint looks the
                // same focused or not.
                Control.SetHintTextColor(Android.Content.Res.ColorStateList.ValueOf(
                 new Android.Graphics.Color(221, 219, 0)));
                var gd = new GradientDrawable();
                gd.SetStroke(1, new Android.Graphics.Color(221, 219, 0));
                Control.SetBackgroundDrawable(gd);
            }
        }
    }
}
