/*
 * Backs a XAML-defined resource dictionary whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Chat.Styles {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ControlStyles : ResourceDictionary {
        public ControlStyles() {
            // Loads the XAML resources into this dictionary; without this call it stays empty.
            this.InitializeComponent();
        }
    }
}
