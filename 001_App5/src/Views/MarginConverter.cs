/*
 * Binding converter from "left,top,right,bottom" integers to a Thickness; for example, "10,5,10,0"
 * gives Thickness(10, 5, 10, 0). Parts beyond four are parsed but unused. Null, fewer than four
 * parts, or any non-integer part gives a zero Thickness, and ConvertBack always returns "0,0,0,0".
 */
using System;
using System.Linq;
using Xamarin.Forms;

namespace App5.Views
{
    public class MarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (value != null)
                {
                    var m = value.ToString().Split(',').Select(a => int.Parse(a)).ToArray();
                    var thickness = new Thickness(m[0], m[1], m[2], m[3]);
                    return thickness;

                }
                else
                    return new Thickness(0, 0, 0, 0);

            }
            catch (Exception)
            {
                return new Thickness(0, 0, 0, 0);

            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return "0,0,0,0";
        }
    }
}
