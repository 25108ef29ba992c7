/*
 * A Xamarin Forms view whose constructor loads its XAML layout and whose tap handler reads the
 * tapped mood item's parameter as a number from 1 to 5, ordered from very sad to happy.
 */
using App5.CustomControls;
using App5.Models;
using App5.ViewModels;
using Plugin.ImageEdit.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddMoodControl : ContentView
    {
        public AddMoodControl()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
            }
        }


        #region Mood Event Handlers for deciding mood

        private void MoodItem_Tapped_1(object sender, EventArgs e)
        {
            // The parameter is turned into text and parsed, so the number may be given as a string
            // or an int, such as "3" for meh.
            switch (int.Parse((((e as TappedEventArgs).Parameter)).ToString()))
            {
                case 1://very sad
                    break;
                case 2://sad
                    break;
                case 3://meh
                    break;
                case 4://good
                    break;
                case 5://happy
                    break;
            }
        }

        private void TxtMoodWhy_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

        #endregion

    }
}
