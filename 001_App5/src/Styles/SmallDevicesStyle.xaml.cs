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
            // Copied rather than merged: the indexer of the app's resources does not look into
            // a merged dictionary's own merged dictionaries.
            foreach (var resource in GeneralDevicesStyle.SharedInstance)
            {
                if (!ContainsKey(resource.Key))
                    Add(resource.Key, resource.Value);
            }
        }
    }
}
