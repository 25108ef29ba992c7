/*
 * Styles the native EditText behind ChatNotUnderlinedEditor: white Forms background, light-gray
 * hint and 15 px padding. A stroke-less GradientDrawable replaces the default background, which
 * removes the underline. Finally, the caret is placed after any existing text.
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
using Android.Views;

[assembly: ExportRenderer(
typeof(ChatNotUnderlinedEditor), typeof(ChatNotUnderlinedEditorRenderer))]
namespace App5.Droid
{
    public class ChatNotUnderlinedEditorRenderer : EditorRenderer
    {
        public ChatNotUnderlinedEditorRenderer(Context context)
        : base(context)
        { }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            var nativeEditText = e.NewElement;
            var customNativeEditText
            = (ChatNotUnderlinedEditor)Element;
            if (Control != null)
            {
                nativeEditText.BackgroundColor = Xamarin.Forms.Color.White;
                Control.SetHintTextColor(Android.Graphics.Color.LightGray);
                // SetPadding takes raw pixels, so the 15 is not scaled by screen density.
                Control.SetPadding(15, 15, 15, 15);

                // A zero-width transparent stroke and no fill give the drawable no visible border.
                // Replacing the theme's background this way drops the underline it draws.
                var gd = new GradientDrawable();
                gd.SetStroke(0, Android.Graphics.Color.Transparent);
                Control.SetBackgroundDrawable(gd);
                // Selecting at Text.Length puts the caret at the end; for example, with "hello" it
                // sits at index 5.
                Control.SetSelection(Control.Text.Length);
            }
        }
    }
}
