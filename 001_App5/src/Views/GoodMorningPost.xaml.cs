/*
 * Shows a greeting with the current user's name and a posting-rules panel. Tapping the understand
 * button stores that the rules were accepted, fades the panel out, and tells the posts page to
 * drop its understanding cell if that page is showing.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
  
    public partial class GoodMorningPost : ContentView
    {
        public GoodMorningPost()
        {
            try
            {
                InitializeComponent();

                if (!String.IsNullOrEmpty(App.CurrentUserName))
                {
                    // Appends to the label text set in the markup, so the name follows it after a
                    // space.
                    LblName.Text += " " + App.CurrentUserName;
                }
            }
            catch (Exception ex)
            {

            }
        }
        private void BtnUnderstand_Clicked(object sender, EventArgs e)
        {
            // Runs on the main thread because it changes views and awaits an animation.
            Device.BeginInvokeOnMainThread(async () =>
            {
                if(App.CurrentAndroidOptions != null)
                {
                    App.CurrentAndroidOptions.UnderstoodFeedRules = true;
                    App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                    await LytPostingRules.FadeTo(0);

                    // Hides the panel after the fade so it no longer takes up layout space.
                    LytPostingRules.IsVisible = false;

                    if (PagesInstances.CurrentPage != null && PagesInstances.CurrentPage.GetType() == typeof(PostsControl))
                    {
                        ((PostsControl)PagesInstances.CurrentPage).RemoveUnderstandingCell();
                    }
                }
            });
        }
    }
}
