/*
 * Base image control: centred, aspect-fit, and 55 by 55 unless a subclass changes it, decoded at
 * view size and cached for 30 minutes. TapCommand is a one-way bindable string whose change
 * callback does nothing. TapType is a plain field rather than a bindable property, so it is set in
 * code, as the subclass constructors do, not through a binding.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using System;
using Xamarin.Forms;

namespace App5.Views
{
    /// <summary>
    /// the base for all images
    /// </summary>
    public class TapCachedImage : CachedImage
    {
        public static readonly BindableProperty TapCommandProperty = BindableProperty.Create("TapCommand", typeof(string), typeof(ProfileCachedImage), null, BindingMode.OneWay, null, TapCommandPropertyChanged);
        public string TapCommand
        {
            get
            {
                return (string)GetValue(TapCommandProperty);
            }
            set
            {
                SetValue(TapCommandProperty, value);
            }
        }

        public TapType TapType;

        private static void TapCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        public TapCachedImage()
        {
            //all images will be in same height and width
            HorizontalOptions = VerticalOptions = LayoutOptions.Center;
            DownsampleToViewSize = true;
            Aspect = Aspect.AspectFit;
            WidthRequest = DownsampleWidth = 55;
            HeightRequest = DownsampleHeight = 55;
            CacheDuration = TimeSpan.FromMinutes(30);
        }
    }
}
