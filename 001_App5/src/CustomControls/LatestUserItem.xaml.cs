/*
 * A view showing one chat user: the ChatUser constructor loads the markup and makes that user the
 * binding context, so the markup's bindings read from it.
 */
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LatestUserItem : ContentView
    {
        public LatestUserItem()
        {
            
        }
        public LatestUserItem(ChatUser user)
        {
            try
            {
                InitializeComponent();
                this.BindingContext = user;
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
