/*
 * A content view whose constructor turns taps on its LytSave element into the parameterless
 * OnSaveButtonClick event, so a hosting page can react to save taps.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileNavigationBar : ContentView
    {
        public delegate void SaveButtonClick();
        public event SaveButtonClick OnSaveButtonClick;
        public ProfileNavigationBar()
        {
            try
            {
                InitializeComponent();
                var touchGesture = new TapGestureRecognizer();
                // With no subscribers the null-conditional invoke makes a tap do nothing.
                touchGesture.Tapped += (s, e) => { OnSaveButtonClick?.Invoke(); };
                LytSave.GestureRecognizers.Add(touchGesture);
            }
            catch (Exception ex)
            { }
        }

    }
}
