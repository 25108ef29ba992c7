// Stand-in for Xamarin.Forms.PancakeView (not served here): a content view with rounded corners and a shadow (nothing is drawn here).
namespace Xamarin.Forms.PancakeView
{
    public class PancakeView : ContentView
    {
        public static readonly BindableProperty ShadowProperty = BindableProperty.Create(nameof(Shadow), typeof(DropShadow), typeof(PancakeView));

        public DropShadow Shadow
        {
            get { return (DropShadow)GetValue(ShadowProperty); }
            set { SetValue(ShadowProperty, value); }
        }

        public CornerRadius CornerRadius { get; set; }
    }
}
