/*
 * Four preset TapCachedImage variants. Each constructor runs after the base constructor, so its
 * sizes replace the base 55 by 55, with the decode size kept equal to the display size. Each also
 * adds a crop transformation, a placeholder file and a TapType. ProfileCachedImage (55),
 * HomeUserProfilePic (60) and NotificationProfilePic (35) are cropped to circles; PostCachedImage
 * is a rounded square.
 */
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Xamarin.Forms;

namespace App5.Views
{
    public class ProfileCachedImage : TapCachedImage
    {
        public ProfileCachedImage()
        {
            WidthRequest = DownsampleWidth = 55;
            HeightRequest = DownsampleHeight = 55;
            //clip circle
            Transformations.Add(new CircleTransformation());
            LoadingPlaceholder = "defaultProfilePic.png";
            TapType = TapType.ViewPic;
        }
    }

    public class PostCachedImage : TapCachedImage
    {
        public PostCachedImage()
        {
            // The size is 100 on a small phone and 200 otherwise. App.IsSmallPhone is read once
            // here, so a later change to it does not resize existing images.
            if (App.IsSmallPhone)
                WidthRequest = HeightRequest = DownsampleWidth = DownsampleHeight = 100;
            else
                WidthRequest = HeightRequest = DownsampleWidth = DownsampleHeight = 200;
            HorizontalOptions = LayoutOptions.Start;

            Transformations.Add(new RoundedTransformation());
            LoadingPlaceholder = "defaultPostPic.png";
            TapType = TapType.ViewPic;
        }
    }
    public class NotificationProfilePic : TapCachedImage
    {
        public NotificationProfilePic()
        {
            WidthRequest = DownsampleWidth = 35;
            HeightRequest = DownsampleHeight = 35;
            //clip circle
            Transformations.Add(new CircleTransformation());
            LoadingPlaceholder = "defaultProfilePic.png";
            TapType = TapType.ViewUserProfile;
        }
    }
    public class HomeUserProfilePic : TapCachedImage
    {
        public HomeUserProfilePic()
        {
            WidthRequest = DownsampleWidth = 60;
            HeightRequest = DownsampleHeight = 60;
            //clip circle
            Transformations.Add(new CircleTransformation());
            LoadingPlaceholder = "defaultProfilePic.png";
            TapType = TapType.ViewUserProfile;
        }
    }
}
