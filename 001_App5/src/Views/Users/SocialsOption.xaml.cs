/*
 * A XAML view that shows two counts in labels through write-only properties and declares two
 * parameterless events for its host.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SocialsOption : ContentView
    {
        public int TodayNumber
        {
            // The value is written with a trailing space, so 5 shows as "5 ".
            set => LblToday.Text = $"{value} ";
        }

        public int TotalNumber
        {
            set => LblAll.Text = $"{value} ";
        }
        public delegate void OptionSelected();
        public event OptionSelected OptionIsClicked;

        public delegate void OptionAdded();
        public event OptionAdded OptionIsAdded;

        public SocialsOption()
        {
            // Creates LblToday and LblAll, so the setters above only work after this runs.
            InitializeComponent();
        }
    }
}
