/*
 * Underlines the native TextView of an UnderlinedLabel when IsUnderlined is true at the moment the
 * renderer attaches. No property-change handler exists, so later changes to IsUnderlined are not
 * applied.
 */
using Android.Content;
using Android.Graphics;
using App5.CustomControls;
using App5.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(UnderlinedLabel), typeof(UnderlinedLabelRenderer))]
namespace App5.Droid
{
    public class UnderlinedLabelRenderer : LabelRenderer
    {
        public UnderlinedLabelRenderer(Context context) : base(context)
        {
        }
        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Label> e)
        {
            base.OnElementChanged(e);

            if (Control != null && Element != null)
            {
                if (((UnderlinedLabel)(Element)).IsUnderlined)
                {
                    // Assignment replaces all paint flags with UnderlineText alone, rather than
                    // OR-ing it into the flags already set.
                    Control.PaintFlags = PaintFlags.UnderlineText;
                }
            }


        }
    }
}
