/*
 * Draws one label per item of a bindable collection and rebuilds all of them whenever the
 * collection is replaced, raises a change, or the current item changes. Each label binds to its
 * item's Title and is bold when it is the same object as CurrentItem. Tapping a label sets
 * CurrentItem, which the two-way binding carries back to the source and which also triggers a
 * rebuild.
 */
using System.Collections;
using System.Collections.Specialized;
using Xamarin.Forms;

namespace App5.News
{
    /// <summary>
    /// The feed's tab strip: the title of each item, the current one in bold; tapping a title makes
    /// its item the current one.
    /// </summary>
    public class CarouselIndicatorView : StackLayout
    {
        /// <summary>
        /// Only collections that raise change notifications are watched; a plain list is drawn once
        /// for each assignment.
        /// </summary>
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items), typeof(IEnumerable), typeof(CarouselIndicatorView),
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselIndicatorView)bindable).ItemsChanged(oldValue as INotifyCollectionChanged, newValue as INotifyCollectionChanged));

        /// <summary>
        /// Two-way by default, so a tap pushes the chosen item back to the bound source as well as
        /// rebuilding the strip.
        /// </summary>
        public static readonly BindableProperty CurrentItemProperty = BindableProperty.Create(nameof(CurrentItem), typeof(object), typeof(CarouselIndicatorView), null, BindingMode.TwoWay,
            propertyChanged: (bindable, oldValue, newValue) => ((CarouselIndicatorView)bindable).Build());

        public CarouselIndicatorView()
        {
            Orientation = StackOrientation.Horizontal;
        }

        public IEnumerable Items
        {
            get { return (IEnumerable)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public object CurrentItem
        {
            get { return GetValue(CurrentItemProperty); }
            set { SetValue(CurrentItemProperty, value); }
        }

        /// <summary>
        /// Moves the change handler from the old collection to the new one, so a replaced
        /// collection no longer triggers rebuilds.
        /// </summary>
        void ItemsChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null)
            {
                oldItems.CollectionChanged -= OnCollectionChanged;
            }
            if (newItems != null)
            {
                newItems.CollectionChanged += OnCollectionChanged;
            }
            Build();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Build();

        /// <summary>
        /// Rebuilds every label from scratch: with three items and the second one current, it
        /// creates three labels and bolds only the second.
        /// </summary>
        void Build()
        {
            Children.Clear();
            if (Items == null)
            {
                return;
            }
            foreach (var item in Items)
            {
                var title = new Label
                {
                    BindingContext = item,
                    Padding = new Thickness(10, 0),
                    VerticalTextAlignment = TextAlignment.Center,
                    FontAttributes = item == CurrentItem ? FontAttributes.Bold : FontAttributes.None
                };
                title.SetBinding(Label.TextProperty, "Title");
                title.GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => CurrentItem = item) });
                Children.Add(title);
            }
        }
    }
}
