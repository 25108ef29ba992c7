/*
 * A popup page that shows a row of six category icons above a layout of sticker images loaded from
 * remote addresses. The constructor fills the layout with the "smile" set and marks the smile icon
 * as selected. One shared tap recognizer on the icons sends each tap, on the main thread, to
 * UpdateSelectedCategory. That method reloads the stickers for the tapped icon's ClassId and swaps
 * the highlight from the previous icon to the new one. Each sticker cell comes from GetPostImage.
 * StickerViewModel and StickerCategory only hold data.
 */
using System;

using System.Collections.ObjectModel;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StickersPage : PopupPage
    {

        /// <summary>
        /// Holds the icon currently shown as selected, so the next tap can restore its plain image.
        /// It starts as ImgSmile to match the initial "smile" load.
        /// </summary>
        Image _previousImg;
        public StickersPage()
        {
            try
            {
                // Must run first, because it creates the named elements that the following lines
                // use.
                InitializeComponent();
                LoadCategoryStickers("smile");
                _previousImg = ImgSmile;

                // A single recognizer instance serves all six icons, and the sender argument tells
                // which icon was tapped.
                var tapGestureRecognizer = new TapGestureRecognizer();
                tapGestureRecognizer.Tapped += (s, e) =>
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        UpdateSelectedCategory(s);
                    });
                };
                ImgSmile.GestureRecognizers.Add(tapGestureRecognizer);
                ImgSleep.GestureRecognizers.Add(tapGestureRecognizer);
                ImgSad.GestureRecognizers.Add(tapGestureRecognizer);
                ImgPlease.GestureRecognizers.Add(tapGestureRecognizer);
                ImgLove.GestureRecognizers.Add(tapGestureRecognizer);
                ImgLike.GestureRecognizers.Add(tapGestureRecognizer);

            }
            catch (Exception)
            {
            }
        }

        private void LoadCategoryStickers(string category)
        {
            // Removes the previous category's stickers. For an unknown key the default case
            // returns right after this clear, which leaves the layout empty.
            LayoutStickers.Children.Clear();
            switch (category)
            {
                case "smile":
                    // For "smile" this adds images 1 through 18 from the Smile folder, in order.
                    // The other cases differ only in folder and count.
                    for (var i = 1; i <= 18; i++)
                    {
                        LayoutStickers.Children.Add(GetPostImage("http://stickers.example/Img2/stickers/Smile/" + i + ".png"));
                    }
                    break;
                case "like":
                    for (var i = 1; i <= 19; i++)
                    {
                        LayoutStickers.Children.Add(GetPostImage("http://stickers.example/Img2/stickers/like/" + i + ".png"));
                    }
                    break;
                case "sad":
                    for (var i = 1; i <= 8; i++)
                    {
                        LayoutStickers.Children.Add(GetPostImage("http://stickers.example/Img2/stickers/sad/" + i + ".png"));
                    }
                    break;
                case "sleep":
                    for (var i = 1; i <= 12; i++)
                    {
                        LayoutStickers.Children.Add(GetPostImage("http://stickers.example/Img2/stickers/sleep/" + i + ".png"));
                    }
                    break;
                case "love":
                    for (var i = 1; i <= 12; i++)
                    {
                        LayoutStickers.Children.Add(GetPostImage("http://stickers.example/Img2/stickers/love/" + i + ".png"));
                    }
                    break;
                // Keys are matched case-sensitively, so only the exact string "Please" reaches
                // this branch.
                case "Please":
                    for (var i = 1; i <= 21; i++)
                    {
                        LayoutStickers.Children.Add(GetPostImage("http://stickers.example/Img2/stickers/please/" + i + ".png"));
                    }
                    break;
                default:
                    return;
            }
        }

        private async void GoBackClicked(object sender, EventArgs e)
        {
            // Closes this popup by popping it from the popup navigation stack.
            await PopupNavigation.Instance.PopAsync();
        }

        private void UpdateSelectedCategory(object sender)
        {
            try
            {
                // The icon's ClassId serves both as the category key and as the base name of its
                // image files. A sender that is not an Image throws here, and the catch block
                // absorbs it.
                var img = (Image)sender;
                if (img == null)
                    return;

                LoadCategoryStickers(img.ClassId);

                if (_previousImg != null)
                    _previousImg.Source = ImageSource.FromFile(_previousImg.ClassId + ".png");

                // For example, tapping an icon whose ClassId is "sad" shows "_sad.png", while the
                // previous icon goes back to its own "<ClassId>.png".
                img.Source = ImageSource.FromFile("_" + img.ClassId + ".png");
                _previousImg = img;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds one sticker cell of fixed width 100 with an 8-unit margin and aspect-fit scaling.
        /// A loading placeholder is shown while the remote image downloads.
        /// </summary>
        private FFImageLoading.Forms.CachedImage GetPostImage(string imgSource)
        {
            var img = new FFImageLoading.Forms.CachedImage
            {
                Aspect = Aspect.AspectFit,
                WidthRequest = 100,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Source = ImageSource.FromUri(new Uri(imgSource)),
                Margin = new Thickness(8),
                LoadingPlaceholder = "http://www.stickers.example/img2/loading.gif"
            };

            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (s, e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                });
            };
            img.GestureRecognizers.Add(tapGestureRecognizer);
            // This Center value replaces the CenterAndExpand set in the initializer.
            img.HorizontalOptions = LayoutOptions.Center;
            return img;
        }

      
    }

    public class StickerViewModel
    {
        /// <summary>
        /// The constructor does not assign this collection, so it stays null until a caller sets
        /// it.
        /// </summary>
        public ObservableCollection<StickerCategory> StickersCategories { get; set; }



        public StickerViewModel()
        {

        }


    }

    public class StickerCategory
    {
        public string Category { get; set; }
    }
}
