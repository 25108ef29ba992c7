using Xamarin.Forms;

namespace App5.Chat.Styles
{
    /// <summary>
    /// The chat styles' colours (merged into ControlStyles).
    /// </summary>
    public partial class Colors : ResourceDictionary
    {
        public Colors()
        {
            InitializeComponent();
        }
    }
}
