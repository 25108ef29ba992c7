/*
 * A reusable view writes two counts into its labels and turns a tap, handled in
 * TapGestureRecognizer_Tapped, into the OptionIsClicked event.
 */
using System;
using System.Reactive;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Diagnostics;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InterestsOption : ContentView
    {
        public InterestsOption()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Write-only: the value goes straight into the label with a trailing space, so 5 shows as
        /// "5 ".
        /// </summary>
        public int TodayNumber
        {
            set
            {
                LblToday.Text =$"{value} ";
            }
        }
        public int TotalNumber
        {
            set
            {
                LblAll.Text=$"{value} ";
            }
        }

        public delegate void OptionSelected();

        public delegate void OptionAdded();

        public event OptionSelected OptionIsClicked;
        public event OptionAdded OptionIsAdded;

        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The null-conditional call lets a tap with no subscribers do nothing.
            OptionIsClicked?.Invoke();
        }
    }
}
