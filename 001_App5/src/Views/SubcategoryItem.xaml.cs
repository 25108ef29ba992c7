/*
 * A reusable view for one subcategory row: a title label inside a frame that can be highlighted,
 * and a tap that reports the row's title and code to listeners. Setting Title or IsActive runs a
 * static change callback that writes straight into the XAML elements LblName and FrameSubCategory,
 * so these elements must already exist. Code only travels with the tap event.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SubcategoryItem : ContentView
    {
        public SubcategoryItem()
        {
            try
            {
                // Creates LblName and FrameSubCategory, which every change callback below writes
                // to.
                InitializeComponent();
            }
            catch (System.Exception ex)
            {

            }
        }

        #region bindable properties

        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title),
            returnType: typeof(string), propertyChanged: TitlePropertyChanged,
            defaultBindingMode: BindingMode.TwoWay, declaringType: typeof(SubcategoryItem));

        /// <summary>
        /// The bool default is false, and change callbacks run only when the value actually
        /// changes. Until IsActive first becomes true, the frame and label keep the look set in
        /// XAML.
        /// </summary>
        public static readonly BindableProperty IsActiveProperty = BindableProperty.Create(nameof(IsActive),
           returnType: typeof(bool), propertyChanged: IsActivePropertyChanged,
           defaultBindingMode: BindingMode.TwoWay, declaringType: typeof(SubcategoryItem));

        public static readonly BindableProperty CodeProperty = BindableProperty.Create(nameof(Code),
           returnType: typeof(string), propertyChanged: CodePropertyChanged,
           defaultBindingMode: BindingMode.TwoWay, declaringType: typeof(SubcategoryItem));

        #endregion bindable properties

        #region property changed

        static void TitlePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // A null Title clears the label text.
            try
            {
                (bindable as SubcategoryItem).LblName.Text = newValue?.ToString();
            }
            catch { }
        }

        static void CodePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {

        }

        static void IsActivePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            try
            {
                var _view = ((bindable as SubcategoryItem));
                // True gives the frame the fixed hex fill and black text. False makes the frame
                // transparent with grey text, so rows toggle between these two looks.
                if ((bool)newValue)
                {
                    _view.FrameSubCategory.BackgroundColor = Color.FromHex("#f6f7f8");
                    _view.LblName.TextColor = Color.Black;
                }
                else
                {
                    _view.FrameSubCategory.BackgroundColor = Color.Transparent;
                    _view.LblName.TextColor = Color.Gray;
                }
            }
            catch { }
        }

        #endregion property changed

        #region properties

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public string Code
        {
            get { return (string)GetValue(CodeProperty); }
            set { SetValue(CodeProperty, value); }
        }

        #endregion properties

        #region events

        /// <summary>
        /// Listeners get the title and code the view holds at the moment of the tap, not the values
        /// it had when they subscribed.
        /// </summary>
        public event Tapped ItemTapped;
        public delegate void Tapped(string title, string code);

        void TapSubNews_Tapped(object sender, System.EventArgs e)
        {
            // With no listeners attached, a tap does nothing.
            ItemTapped?.Invoke(Title, Code);
        }



        #endregion events
    }
}
