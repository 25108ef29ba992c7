/*
 * Defines a subcategory data holder and the home page header view, which builds its XAML layout,
 * spins the logo when asked and, when the profile is tapped, routes to EditProfile through Shell.
 */
using System;
using App5.CustomControls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    public class SubcategoryEntity {

        public string Title { get; set; }
        public string Code { get; set; }
        public bool IsVisible { get; set; }
        public bool IsActive { get; set; }

    }

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomePageHeader : ContentView
    {

        public HomePageHeader()
        {

            
            try {


                InitializeComponent();

            } catch (Exception) {
                
                
            
            }

        }

        void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        void TapOptions_Tapped(object sender, EventArgs e)
        {
            
        }

        public void AnimateLogo() {

            // Animates Rotation to an absolute 360 degrees over 350 ms, so a later call turns no
            // further unless Rotation is reset.
            ImgLogo.RotateTo(360.0, 350, Easing.CubicInOut);

        }

        private void OpenProfile_Tapped(object sender, EventArgs e)
        {
            // Shell navigation is posted to the main thread; the handler returns before routing
            // finishes.
            Device.BeginInvokeOnMainThread(
            async () =>
            { await Shell.Current.GoToAsync("EditProfile"); });
        }
    }
}
