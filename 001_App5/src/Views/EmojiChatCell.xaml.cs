/*
 * Declares a content view compiled from XAML whose constructor loads its markup and discards any
 * exception the load throws.
 */
using System;
using SharedModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EmojiChatCell : ContentView
    {
        public EmojiChatCell()
        {
            try
            {
                // Builds the view's element tree from its compiled XAML markup.
                InitializeComponent();
            }
            catch (Exception)
            {

               
            }
            

        }
    }

}
