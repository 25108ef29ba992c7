/*
 * Records that the user accepted the feed posting rules, saves that choice locally, fades out and
 * hides the rules panel, then has the current page remove this cell when that page is exactly a
 * PostsControl.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UnderstandingRulesCell : ContentView
    {
        public UnderstandingRulesCell()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }

        private void BtnUnderstand_Clicked(object sender, EventArgs e)
        {
            // Queued on the main thread because it animates and hides UI elements.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Without options loaded, the tap does nothing.
                if (App.CurrentAndroidOptions != null)
                {
                    App.CurrentAndroidOptions.UnderstoodFeedRules = true;
                    App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                    // Awaiting the fade lets it finish before the panel is hidden.
                    await LytPostingRules.FadeTo(0);
                    LytPostingRules.IsVisible = false;

                    // The exact type comparison does not match subclasses of PostsControl.
                    if (PagesInstances.CurrentPage != null && PagesInstances.CurrentPage.GetType() == typeof(PostsControl))
                    {
                        ((PostsControl)PagesInstances.CurrentPage).RemoveUnderstandingCell();
                    }
                }
            });
        }
    }
}
