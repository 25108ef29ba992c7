// Stand-in for PanCardView (not served here): a carousel showing its selected item through the item template (no swiping here).
using System.Collections;
using Xamarin.Forms;

namespace PanCardView
{
    public class CarouselView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CarouselView));

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(CarouselView), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselView)bindable).ShowSelectedItem());

        private DataTemplate itemTemplate;

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// Stored but never read: this stub has no swiping, so the shown item changes only when
        /// SelectedItem is set.
        /// </summary>
        public double SwipeThresholdDistance { get; set; }

        public DataTemplate ItemTemplate
        {
            get { return itemTemplate; }
            set
            {
                itemTemplate = value;
                ShowSelectedItem();
            }
        }

        private void ShowSelectedItem()
        {
            Content = SelectedItem == null || ItemTemplate == null ? null : (View)ItemTemplate.CreateContent();
            if (Content != null)
                Content.BindingContext = SelectedItem;
        }
    }
}
