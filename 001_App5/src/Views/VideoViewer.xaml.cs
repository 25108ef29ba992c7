/*
 * Shows a video in a web view inside a popup: setting VideoUrl builds the watch address from a
 * suffix and loads it on the main thread, and OnAppearing loads that stored address again.
 * Image-load events record orientation and an aspect-based ratio, and a back press clears the web
 * view before popping a modal page.
 */
using System;
using System.Linq;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class VideoViewer : PopupPage
{
    private bool _isPortait;
    private float Ratio;
    private string videoUrl;

    public string VideoUrl
    {
        set
        {
            Device.BeginInvokeOnMainThread(
                () =>
                {
                    videoUrl = "http://www.videohost.example/home/watchvideo/" + value;
                    WvPhoto.Source = new UrlWebViewSource { Url = videoUrl };
                });
        }
    }

    public VideoViewer()
    {
        try
        {
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
        }
        catch (Exception )
        {
        }
    }

    private void Img_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e)
    {
        var height = e.ImageInformation.OriginalHeight;
        var width = e.ImageInformation.OriginalWidth;
        _isPortait = height>width;
        if (width>=height)
        {
            // Landscape gives a ratio of zero or below, e.g. 200x100: 2-1=1, negated to -1.
            Ratio = -1*(((float)width/(float)height)-1);
        }
        else
        {
            // Portrait gives a ratio between -1 and 0, e.g. 100x200: 0.5-1=-0.5.
            Ratio = ((float)width/(float)height)-1;
        }
    }

    private void ImgViewer_Tapped(object sender, EventArgs e)
    {
     
    }

    protected override bool OnBackButtonPressed()
    {
        if (Navigation.ModalStack.Any())
        {
            WvPhoto.Source = null;
            Navigation.PopModalAsync();
            return true;
        }
        // True in both branches, so the back press is always handled here.
        return true;
    }
    protected override void OnAppearing()
    {
        Device.BeginInvokeOnMainThread(() => { WvPhoto.Source = new UrlWebViewSource { Url = videoUrl }; });
    }
}
