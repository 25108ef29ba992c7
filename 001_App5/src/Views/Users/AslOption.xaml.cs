/*
 * A Xamarin.Forms view that shows a today count and a total count in two labels, and passes a tap
 * on the view to whoever subscribed to OptionIsClicked.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AslOption : ContentView
    {
        public delegate void OptionSelected();
        public event OptionSelected OptionIsClicked;
        public delegate void OptionAdded();
        public event OptionAdded OptionIsAdded;
        /// <summary>
        /// Write-only: setting 5 shows "5 " in LblToday, with a trailing space.
        /// </summary>
        public int TodayNumber
        {
            set
            {
                LblToday.Text = $"{ value } ";
            }
        }
        public int TotalNumber
        {
            set
            {
                LblAll.Text = $"{ value } ";
            }
        }

        public AslOption()
        {
            InitializeComponent();
        }
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // With no subscribers the event is null, so this check avoids a
            // NullReferenceException.
            if(OptionIsClicked != null)
            {
                OptionIsClicked();
            }
        }
    }
}
