/*
 * A Xamarin.Forms view whose constructor builds its layout from its paired XAML, compiled at build
 * time.
 */
using App5.CustomControls;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdsCell : ContentView
    {
        public AdsCell()
        {
            try
            {
                // InitializeComponent is generated from the XAML file and creates the child
                // elements declared there.
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
    }
}
