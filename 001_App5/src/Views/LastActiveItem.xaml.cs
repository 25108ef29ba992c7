/*
 * Shows one bound user entry. Tapping it opens that user's profile through App.OpenUserProfile,
 * passing the user's Name and ID.
 */
using App5.ViewModels;
using SharedModel;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LastActiveItem : ContentView
    {
        /// <summary>The photo address of a user's ImgName, on the server that APP5_SERVER_URL names.</summary>
        public static string ImgFormat => ServerAddress.Resolve("http://images.example/Images/") + "{0}.jpg";

        public LastActiveItem()
        {
            InitializeComponent();
        }

        private void ViewProfile_Tapped(object sender, EventArgs e)
        {
            try
            {
                // If BindingContext holds a different type, the cast throws and the catch ends the
                // handler. A null context skips the call, so the tap does nothing in both cases.
                var contex = (SimpleUser)BindingContext;
                if (contex != null)
                {
                    // The ID is converted to a string because OpenUserProfile receives it as text
                    // alongside the name.
                    App.OpenUserProfile(contex.Name, contex.ID.ToString());
                }
            }
            catch { }
        }
    }
}
