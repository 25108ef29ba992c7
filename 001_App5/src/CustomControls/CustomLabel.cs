using Xamarin.Forms;

namespace App5.CustomControls
{
    /// <summary>
    /// The app's label that reports taps through OnClick.
    /// </summary>
    public class CustomLabel : App5.CustomLabel
    {
        public event Clicked OnClick;

        public CustomLabel()
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => OnClick?.Invoke(this);
            GestureRecognizers.Add(tap);
        }
    }
}
