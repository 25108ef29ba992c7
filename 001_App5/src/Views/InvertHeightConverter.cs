/*
 * Binding converter from a value's text to a row height. A value of -1 or non-numeric text gives
 * GridLength.Auto, and any other number comes back as a double, so "120" gives 120.0. ConvertBack
 * returns the parsed double, or Auto.
 */
using System;
using Xamarin.Forms;

namespace App5.Views
{
    public class InvertHeightConverter : IValueConverter
    {
        public Object Convert(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {

            if (Double.TryParse(value.ToString(), out var result))
            {
                if (result == -1)
                    return GridLength.Auto;
                else
                    return result;
            }
            else
                return GridLength.Auto;
        }

        public Object ConvertBack(Object value, Type targetType, Object parameter, System.Globalization.CultureInfo culture)
        {
            if (Double.TryParse(value.ToString(), out var result))
                return result;
            else
                return GridLength.Auto;
        }
    }
}
