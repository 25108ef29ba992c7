using Xamarin.Forms;

namespace App5.Chat.Styles
{
    /// <summary>
    /// The chat styles' fonts (merged into ControlStyles).
    /// </summary>
    public partial class Fonts : ResourceDictionary
    {
        public Fonts()
        {
            InitializeComponent();
        }
    }
}
