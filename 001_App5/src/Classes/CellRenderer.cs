/*
 * Gives a ViewCell subclass a bindable SelectedItemBackgroundColor, so XAML can bind or style that
 * color on each cell.
 */
using Xamarin.Forms;

namespace App5.Classes
{
    public class CellRenderer : ViewCell
    {
        public static readonly BindableProperty SelectedItemBackgroundColorProperty = BindableProperty.Create(
           propertyName: "SelectedItemBackgroundColor",
           returnType: typeof(Color),
           declaringType: typeof(CellRenderer),
           defaultValue: null,
           defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Reads and writes go through the bindable property store, so bindings and direct sets
        /// share one value.
        /// </summary>
        public Color SelectedItemBackgroundColor
        {
            get { return (Color)GetValue(SelectedItemBackgroundColorProperty); }
            set { SetValue(SelectedItemBackgroundColorProperty, value); }
        }
    }
}
