/*
 * Adds fluent Style helpers: Set appends a Setter and returns the same Style for chaining, and
 * Clone returns a new Style BasedOn the original.
 */
namespace Xamarin.Forms
{
    public static class Xinions
    {
        public static Style Clone(this Style _style)
        {
            return new Style(_style.TargetType) { BasedOn = _style };
        }
        public static Style Set<T>(this Style _style, BindableProperty property, T value)
        {
            _style.Setters.Add(new Setter { Property = property, Value = value });
            return _style;
        }


    }
}
