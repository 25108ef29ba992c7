/*
 * Lets the user paste a YouTube link, checks it, previews its thumbnail and hands back a
 * normalized watch link. Each text change runs TxtKeyword_TextChanged, which resets the shared
 * link and thumbnail fields, checks the text with a regex, then calls GetThumbImage to rebuild
 * both fields and enable the select button. SelectVideo raises VideoIsSelected with those two
 * fields and pops the popup. ImgThumbnail_Error swaps a failed full-resolution thumbnail for a
 * smaller one.
 */
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YoutubePopup : PopupPage
    {
        #region Event

        public event VideoSelected VideoIsSelected;

        #endregion
        #region Private fields

        /// <summary>
        /// Set together by GetThumbImage and cleared together on empty or rejected input;
        /// SelectVideo treats an empty _videoLink as having no valid selection.
        /// </summary>
        private string _videoLink;
        private string _videoThumbnail;

        #endregion

        #region Constructors

        public YoutubePopup ()
        {
            try
            {
                InitializeComponent();
                TxtKeyword.TextChanged += TxtKeyword_TextChanged;
                BtnSelect.Clicked += async (s, e) => await SelectVideo();
                _videoLink = _videoThumbnail = string.Empty;
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Event handler

        private void TxtKeyword_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (string.IsNullOrEmpty(TxtKeyword.Text))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    ImgThumbnail.Source = null;
                    _videoLink = string.Empty;
                    _videoThumbnail = string.Empty;
                    BtnSelect.IsEnabled = false;
                });
                return;
            }

            // After a link has been accepted, any edit that changes the text clears the box;
            // setting Text raises TextChanged again, so the nested call runs the empty-text
            // branch.
            if (!string.IsNullOrEmpty(_videoLink))
            {
                if (TxtKeyword.Text != _videoLink)
                {
                    TxtKeyword.Text = string.Empty;
                }
            }

            _videoLink = _videoThumbnail = string.Empty;
            BtnSelect.IsEnabled = false;

            string _tempInput = TxtKeyword.Text;

            Regex regex = new Regex(@"youtu(?:\.be|be\.com)/(?:.*v(?:/|=)|(?:.*/)?)([a-zA-Z0-9-_]+)");
            Match match = regex.Match(_tempInput);
            string _vidId = match.Success ? match.Groups[1].Value : string.Empty;

            if (string.IsNullOrEmpty(_vidId))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Invalid link!", "The link you entered is not a valid youtube link.", "OK");
                    TxtKeyword.Text = string.Empty;
                });
                return;
            }

            // Besides returning the thumbnail URL, this call stores _videoLink and
            // _videoThumbnail, which the select button later relies on.
            string thumb_url = GetThumbImage(TxtKeyword.Text);

            if (string.IsNullOrEmpty(thumb_url))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Invalid link!", "The link you entered is not a valid youtube link.", "OK");
                    TxtKeyword.Text = string.Empty;
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                ImgThumbnail.Source = thumb_url;
                BtnSelect.IsEnabled = true;
            });
        }

        #endregion
        #region Private methods

        #region Popup

        public async Task ClosePage()
        {
            try
            {
                // Popping only when the stack is non-empty avoids popping from an empty stack; any
                // exception is swallowed.
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch
            {
            }
        }

        public string GetThumbImage(string url)
        {
            try
            {
                var uri = new Uri(url);
                var query = System.Web.HttpUtility.ParseQueryString(uri.Query);

                var vedioId = string.Empty;

                if (query.AllKeys.Contains("v"))
                {
                    vedioId = query["v"];
                }
                else
                {
                    vedioId = uri.Segments.Last();
                }

                if (string.IsNullOrEmpty(vedioId))
                {
                    _videoLink = "";
                    _videoThumbnail = "";
                    TxtKeyword.Text = string.Empty;
                    BtnSelect.IsEnabled = false;
                    return "";
                }

                // The stored link is rebuilt from the ID alone, so extra query parameters in the
                // pasted text are dropped.
                _videoLink = $"http://www.youtube.com/watch?v={vedioId}";
                _videoThumbnail = $"http://img.youtube.com/vi/{vedioId}/maxresdefault.jpg";

                return _videoThumbnail;
            }
            catch (Exception)
            {
                return "";
            }
        }

        #endregion

        #region Base

        private async Task SelectVideo()
        {
            if (string.IsNullOrEmpty(_videoLink))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Invalid link!", "The link you entered is not a valid youtube link.", "OK");
                    TxtKeyword.Text = string.Empty;
                    BtnSelect.IsEnabled = false;
                });
                return;
            }

            // With no subscribers the null-conditional call does nothing, but the popup still
            // closes.
            VideoIsSelected?.Invoke(_videoLink, _videoThumbnail);
            await ClosePage();
        }

        #endregion

        #endregion

        #region ImgThumbnail error

        private void ImgThumbnail_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
            try
            {
                CachedImage cachedImage = (CachedImage)sender;
                UriImageSource imageSource = (UriImageSource)cachedImage.Source;

                // For example, ".../vi/abc123/maxresdefault.jpg" becomes
                // ".../vi/abc123/default.jpg". The new URL no longer contains "maxresdefault", so
                // a second failure leaves the source unchanged. A source that is not a
                // UriImageSource fails the cast, and the catch ignores it.
                if (imageSource.Uri.AbsoluteUri.Contains("maxresdefault"))
                {
                    cachedImage.Source = imageSource.Uri.AbsoluteUri.Replace("maxresdefault", "default");
                }
            }
            catch
            {

            }
        }

        #endregion

        #region Delegates

        /// <summary>
        /// The first argument is the rebuilt watch link and the second is the thumbnail URL, both
        /// taken from the private fields.
        /// </summary>
        public delegate void VideoSelected(string selectedVideo, string thumbnail);
        #endregion
    }
}
