/*
 * Tappable subcategory row that shows a title label, an optional icon and an active highlight,
 * driven by four bindable properties. Title, IsActive and Icon push each new value into the named
 * XAML elements through property-changed callbacks. Code is only stored, and is handed back with
 * Title in ItemTapped when the row is tapped. Exceptions during setup and in the callbacks are
 * caught and dropped, so a failing update leaves the visuals as they were.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubcategoryItemWithIcon : ContentView
    {
        /// <summary>
        /// Signature for the tap notification; subscribers receive the row's current Title and Code
        /// values.
        /// </summary>
        public delegate void Tapped(string title,string code);
        public event Tapped ItemTapped;

        public SubcategoryItemWithIcon()
        {
            // An exception from loading the XAML is swallowed, so the control is still created,
            // but its named elements may be null. Later callbacks would then throw and be silently
            // ignored.
            try
            {
                InitializeComponent();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// The callback runs only when the value actually changes, so setting the default (null) on
        /// a new control never touches the label.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(propertyName: "Title", returnType: typeof(string), declaringType: typeof(SubcategoryItem), defaultValue: default(string), propertyChanged: TitlePropertyChanged);

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(propertyName: "IsActive", returnType: typeof(bool), declaringType: typeof(SubcategoryItem), defaultValue: default(bool), propertyChanged: IsActivePropertyChanged);

        public bool IsActive
        {
            get
            {
                return (bool)GetValue(IsActiveProperty);
            }
            set
            {
                SetValue(IsActiveProperty, value);
            }
        }

        public static readonly BindableProperty CodeProperty = BindableProperty.Create(propertyName: "Code", returnType: typeof(string), declaringType: typeof(SubcategoryItem), defaultValue: default(string), propertyChanged: CodePropertyChanged);

        public string Code
        {
            get
            {
                return (string)GetValue(CodeProperty);
            }
            set
            {
                SetValue(CodeProperty, value);
            }
        }

        public static readonly BindableProperty IconProperty = BindableProperty.Create(propertyName: "Icon", returnType: typeof(string), declaringType: typeof(SubcategoryItem), defaultValue: default(string), propertyChanged: IconPropertyChanged);

        public string Icon
        {
            get
            {
                return (string)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }

        //Property Changed
        private static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                SubcategoryItemWithIcon control = (SubcategoryItemWithIcon)bindable;
                // A null title makes ToString throw; the catch drops it and the label keeps its
                // previous text.
                control.LblName.Text = newValue.ToString();
            }
            catch (Exception) { }
        }

        private static void IsActivePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                SubcategoryItemWithIcon control = (SubcategoryItemWithIcon)bindable;

                var value = (bool)newValue;
                // Active rows get a gray frame with white text, and inactive rows a light
                // background with gray text. Both branches set both colors, so toggling back and
                // forth always restores a consistent look.
                if (value)
                {
                    control.FrameSubCategory.BackgroundColor = Color.Gray;
                    control.LblName.TextColor = Color.White;
                }
                else
                {
                    control.FrameSubCategory.BackgroundColor = Color.FromHex("#f6f7f8");
                    control.LblName.TextColor = Color.Gray;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// No visual depends on Code; its value is only read when the tap event is raised.
        /// </summary>
        private static void CodePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        private static void IconPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                SubcategoryItemWithIcon control = (SubcategoryItemWithIcon)bindable;

                // The string goes through ImageSource's implicit conversion from string. The image
                // is made visible only after a source has been assigned, so rows without an icon
                // keep it in its XAML state.
                control.ImgIcon.Source = (ImageSource)newValue.ToString();
                control.ImgIcon.IsVisible = true;
            }
            catch (Exception) { }
        }

        private void TapSubNews_Tapped(object sender, EventArgs e)
        {
            // The event is raised only when there are subscribers. It passes the values current at
            // tap time, not the values from when the row was created.
            ItemTapped?.Invoke(Title, Code);
        }
    }
}
