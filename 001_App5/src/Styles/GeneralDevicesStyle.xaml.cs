using Xamarin.Forms;

namespace App5.Styles
{
    /// <summary>
    /// Fonts, sizes, styles and converters of phones with a screen of at least 720 x 1280.
    /// </summary>
    public partial class GeneralDevicesStyle : ResourceDictionary
    {
        public static GeneralDevicesStyle SharedInstance { get; } = new GeneralDevicesStyle();

        public GeneralDevicesStyle()
        {
            InitializeComponent();
        }
    }
}
