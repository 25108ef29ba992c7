// Stand-in for Xamarin.Forms.PancakeView (not served here): a PancakeView's shadow.
namespace Xamarin.Forms.PancakeView
{
    public class DropShadow : BindableObject
    {
        public float Opacity { get; set; }

        public Color Color { get; set; }
    }
}
