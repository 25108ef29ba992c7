/*
 * Builds a preview from a comma-separated list of image names, showing each as a thumbnail.
 * Tapping a thumbnail copies its source into the large PreviewImage. A name found in the local
 * photos folder loads from disk; any other name is joined to Constants.WebUrl and loaded from
 * there.
 */
using Xamarin.Forms;
using System;
using System.IO;

namespace App5
{
    public partial class JobPreviewPage : ContentPage
    {
        /// <summary>
        /// Overwritten for each image, so after the constructor it holds only the last name's
        /// result.
        /// </summary>
        Boolean IsFile;
        public JobPreviewPage(string JobImages)
        {
            InitializeComponent();

            string pictureFolderPath = DependencyService.Get<IPicture>().GetPhotosFolderPath();

            // JobImages must not be null, since Split is called on it directly.
            foreach (var image in JobImages.Split(','))
            {
                string imagePath = "";
                if (DependencyService.Get<IPicture>().FileExists(Path.Combine(pictureFolderPath, image)))
                {
                    imagePath = Path.Combine(pictureFolderPath, image);
                    IsFile = true;
                }
                else
                {
                    IsFile = false;
                    imagePath = Path.Combine(Constants.WebUrl, image);
                }
                var PhotoImage = new FFImageLoading.Forms.CachedImage
                {
                    Source = imagePath,
                    Aspect = Aspect.AspectFit,
                    BackgroundColor = Color.White,
                    DownsampleToViewSize = true,
                    RetryDelay = 250,
                    FadeAnimationEnabled = true,
                };

                var tapGesture = new TapGestureRecognizer();
                // The handler reads the source from the sender, so each thumbnail shows its own
                // image.
                tapGesture.Tapped += (sender, e) => {
                    PreviewImage.Source = (ImageSource)(sender as FFImageLoading.Forms.CachedImage).Source;
                };
                PhotoImage.GestureRecognizers.Add(tapGesture);

                stackLayout.Children.Add(PhotoImage);
            }
        }

      
    }
}
