using Xamarin.Forms;

namespace App5.Styles
{
    /// <summary>
    /// The resources of phones with a screen under 720 x 1280: the general ones, smaller.
    /// </summary>
    public partial class SmallDevicesStyle : ResourceDictionary
    {
        public static SmallDevicesStyle SharedInstance { get; } = new SmallDevicesStyle();

        public SmallDevicesStyle()
        {
            InitializeComponent();
        }
    }
}
