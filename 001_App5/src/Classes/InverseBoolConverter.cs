using System;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Classes
{
    /// <summary>
    /// Binding converter that turns true into false and false into true. It also implements
    /// IMarkupExtension and returns itself, so XAML can use it inline as a markup extension without
    /// declaring it as a resource first.
    /// </summary>
    public class InverseBoolConverter : IValueConverter, IMarkupExtension
    {
        public object Convert(object value, Type targetType, object parameter,
        CultureInfo culture)
        {
            // The cast is an unboxing cast. A null value, or a value that is not a bool, throws an
            // exception here instead of returning a default.
            return !(bool)value;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Inverts the value again, so a two-way binding undoes the inversion made by Convert
            // before the value reaches the source.
            return !(bool)value;
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A new instance is created wherever the extension appears in XAML. Because the class
            // holds no state, those instances are interchangeable.
            return this;
        }
    }
}
