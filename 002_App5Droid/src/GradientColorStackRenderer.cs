/*
 * Draws a vertical two-color gradient behind a GradientColorStack's children. OnElementChanged
 * copies StartColor and EndColor from the element once, when it is first attached. DispatchDraw
 * paints the gradient across the whole canvas and then lets the base draw the children on top.
 */
using App5.CustomControls;
using Android.Content;
using Android.Graphics;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(GradientColorStack), typeof(App5.Droid.GradientColorStackRenderer))]
namespace App5.Droid
{
    public class GradientColorStackRenderer : VisualElementRenderer<StackLayout>
    {
        Xamarin.Forms.Color StartColor { get; set; }

        Xamarin.Forms.Color EndColor { get; set; }

        public GradientColorStackRenderer(Android.Content.Context context) : base(context)
        {

        }

        protected override void DispatchDraw(Canvas canvas)
        {
            // The gradient runs from StartColor at y 0 to EndColor at y Height, so it always spans
            // the view's current height. The colors are copied only once, so later changes on the
            // element are not picked up.
            var gradient = new LinearGradient(0, 0, 0, Height, StartColor.ToAndroid(), EndColor.ToAndroid(), Shader.TileMode.Mirror);
            var paint = new Paint()
            {
                Dither = true,
            };

            paint.SetShader(gradient);
            canvas.DrawPaint(paint);

            // Called after painting so the children appear above the gradient.
            base.DispatchDraw(canvas);
        }

        protected override void OnElementChanged(ElementChangedEventArgs
        <StackLayout> e)
        {
            base.OnElementChanged(e);

            // Skips calls where an old element is being replaced or the element is gone, so the
            // colors are copied only on first attachment.
            if (e.OldElement != null || this.Element == null)
            {
                return;
            }
            try
            {
                var view = e.NewElement as GradientColorStack;
                StartColor = view.StartColor;
                EndColor = view.EndColor;
            }
            catch { }

        }
    }
}
