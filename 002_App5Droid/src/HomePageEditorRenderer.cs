/*
 * Removes the native underline from HomePageEditor. The EditText's default background is replaced
 * with a GradientDrawable that has a zero-width transparent stroke, and the base renderer's other
 * styling is left unchanged.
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
typeof(HomePageEditor), typeof(HomePageEditorRenderer))]
namespace App5.Droid
{
    public class HomePageEditorRenderer : EditorRenderer
    {
        public HomePageEditorRenderer(Context context)
        : base(context)
        { }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            var nativeEditText = e.NewElement;
            var customNativeEditText
            = (HomePageEditor)Element;
            if (Control != null)
            {
                var gd = new GradientDrawable();
                // A zero-width transparent stroke means the new background draws no border, so
                // nothing takes the place of the removed underline.
                gd.SetStroke(0, Android.Graphics.Color.Transparent);
                Control.SetBackgroundDrawable(gd);
            }
        }
    }
}
