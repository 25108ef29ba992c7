using System.Globalization;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    /// <summary>
    /// Picks a country; TopicIsSelected tells the choice. Unless IsRequired, "Worldwide" (no
    /// country) is offered first and a tap outside closes the popup.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CountriesPopup : PopupPage
    {
        public delegate void TopicSelected(string country, bool countrySelected);
        public event TopicSelected TopicIsSelected;

        public bool IsRequired { get; set; }

        public CountriesPopup()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            CloseWhenBackgroundIsClicked = !IsRequired;
            // The countries that .NET knows by the cultures' regions, in English.
            var countries = CultureInfo.GetCultures(CultureTypes.SpecificCultures)
                .Select(c => new RegionInfo(c.Name))
                .Where(r => r.TwoLetterISORegionName.All(char.IsLetter))
                .Select(r => r.EnglishName).Distinct().OrderBy(n => n).ToList();
            if (!IsRequired)
                countries.Insert(0, "Worldwide");
            CvCountries.ItemsSource = countries;
        }

        private void CvCountries_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(e.CurrentSelection.FirstOrDefault() is string country))
                return;
            Device.BeginInvokeOnMainThread(async () =>
            {
                TopicIsSelected?.Invoke(country, true);
                await App.HidePopup();
            });
        }
    }
}
