/*
 * A navigation button view whose label text and icon come either from write-only properties or
 * from the boolean constructor, which picks a forward or backward look.
 */
using System.Diagnostics.CodeAnalysis;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationButton : ContentView
    {
        public bool IsNext { get; set; }

        /// <summary>
        /// Write-only: each assignment goes straight into LblText, so the text cannot be read back
        /// through this property.
        /// </summary>
        public string Title
        {
            set
            {
                LblText.Text = value;
            }
        }

        public string ButtonIcon
        {
            set
            {
                ImgIcon.Source = value;
            }
        }

        public CustomNavigationButton()
        {
            try
            {
                InitializeComponent();
            }
            catch (System.Exception ex)
            {
            }
        }

        public CustomNavigationButton(bool isNext)
        {
            try
            {
                // This must run before ImgIcon and LblText are touched, because the named markup
                // elements are only created here.
                InitializeComponent();

                IsNext = isNext;
                // A true value gives next.png with "Next", and a false value gives prev.png with
                // "Previous".
                if (isNext)
                {
                    ImgIcon.Source = "next.png";
                    LblText.Text = "Next";
                }
                else
                {
                    ImgIcon.Source = "prev.png";
                    LblText.Text = "Previous";
                }
            }
            catch (System.Exception ex)
            {
            }
        }
    }
}
