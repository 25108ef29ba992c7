/*
 * Shows a posting-rules notice that greets the current user; tapping its button saves that the
 * rules were understood, fades the panel out, then removes the matching cell from the current
 * posts page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopEntertainNews : ContentView
    {
        public TopEntertainNews ()
        {
            try
            {
                InitializeComponent();
                // The name is appended only when one is set, so otherwise the label keeps its XAML
                // text.
                if (!string.IsNullOrEmpty(App.CurrentUserName))
                    LblName.Text = $"{LblName.Text} {App.CurrentUserName}";
            }
            catch (Exception)
            {

            }  
        }

        void BtnUnderstand_Clicked(object sender, EventArgs e) => Device.BeginInvokeOnMainThread(async () =>  
        {
            if (App.CurrentAndroidOptions != null)
            {
                App.CurrentAndroidOptions.UnderstoodFeedRules = true;
                App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                await LytPostingRules.FadeTo(0, 250);
                LytPostingRules.IsVisible = false;
                // The cell is removed only when the current page is exactly a PostsControl, not a
                // subclass.
                if (PagesInstances.CurrentPage != null && PagesInstances.CurrentPage.GetType() == typeof(PostsControl))               
                    ((PostsControl)PagesInstances.CurrentPage).RemoveUnderstandingCell();                              
            }
        }); 
    }
}
