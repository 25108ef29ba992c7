/*
 * Copies the bound social account's value to the clipboard when tapped. It first calls
 * ClearCopiedItem on the ProfileSocialAccounts ancestor three parents up, then changes this item's
 * icon.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SocialCell : ContentView
    {
        public SocialCell()
        {
            try
            {
                InitializeComponent();
            }
            catch(Exception)
            {
                
            }
        }

        private void CopyAccount_Tapped(object sender, EventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // A tap does nothing unless the binding context is a SocialAccount.
                    if (BindingContext is SocialAccount s)
                    {
                        ((ProfileSocialAccounts)Parent?.Parent?.Parent).ClearCopiedItem();

                        // The icon changes after ClearCopiedItem has run on the ancestor list.
                        s.CopyIcon = "fa-solid.otf#Solid";
                        await Xamarin.Essentials.Clipboard.SetTextAsync(s.ValueText);
                    }
                });
            }
            catch
            {
            }
        }
    }
}
