/*
 * Code-behind for a tabbed page whose tabs come from its compiled XAML, shown without a navigation
 * bar.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListPostsTabbedPage : TabbedPage
    {
        public ListPostsTabbedPage ()
        {
            try
            {
                InitializeComponent();
                // This is skipped if InitializeComponent throws, because both calls share one try
                // block.
                NavigationPage.SetHasNavigationBar(this, false);
            }catch(Exception error)
            {

            }
        }

        private void TabbedPage_CurrentPageChanged(object sender, EventArgs e)
        {
  
        }
    }
}
