/*
 * Binding converter from the exact, case-sensitive text "Fill", "Start" or "End" to the
 * LayoutOptions of that name. Any other text, or a null value whose ToString throws, gives Fill.
 * ConvertBack always returns "Fill".
 */
using System;
using Xamarin.Forms;

namespace App5.Views
{
    public class LayoutConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                switch (value.ToString())
                {
                    case "Fill":
                        return LayoutOptions.Fill;
                    case "Start":
                        return LayoutOptions.Start;
                    case "End":
                        return LayoutOptions.End;
                    default:
                        return LayoutOptions.Fill;

                }
            }
            catch (Exception)
            {
                return LayoutOptions.Fill;

            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "Fill";
        }
    }
}
