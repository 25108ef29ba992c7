using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
namespace App5.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoViewer {
        bool _isPortait, _isProfile;
        float Ratio;
        string _imageUrl;
        public string ImageUrl {
            get => _imageUrl;
            set {
                // The getter keeps returning the previous URL until this queued action runs on the
                // main thread, because _imageUrl is assigned inside it.
                Device.BeginInvokeOnMainThread(() => {
                    img.Source = new Uri(value);
                    _imageUrl = value;
                    FrmRotate.Opacity = 1;
                    FrmRotate.IsVisible = true;
                });
            }
        }
        public bool IsProfile {
            get => _isProfile;
            set {
                LytCheckFake.IsVisible = false;
                _isProfile = value;
            }
        }
        public ImageSource ImageSrc {
            set {
                Device.BeginInvokeOnMainThread(() => { img.Source = value; });
            }
        }
        public PhotoViewer() {
            try {
                InitializeComponent();
                _isProfile = false;
                NavigationPage.SetHasNavigationBar(this, false);
                // Subscribing here lets each successful load set _isPortait and Ratio, which
                // BtnRotate_Tapped relies on.
                img.Success += Img_Success;
            }
            catch (Exception) {
            }
        }

        public PhotoViewer(string imageUrl) : this() {
            ImageUrl = imageUrl;
        }

        private void Img_Success(object sender, FFImageLoading.Forms.CachedImageEvents.SuccessEventArgs e) {
            int height = e.ImageInformation.OriginalHeight;
            int width = e.ImageInformation.OriginalWidth;
            _isPortait = height > width;
            // Ratio is never positive: 1600x1200 gives -(1.333-1) = -0.333, 1200x1600 gives 0.75-1
            // = -0.25, and a square gives 0.
            if(width >= height) {
                Ratio = -1 * ((float)width / (float)height - 1);
            }
            else {
                Ratio = (float)width / (float)height - 1;
            }
        }

        /// <summary>
        /// Each tap adds 90 degrees and adds a relative scale step. For a 1200x1600 image the first
        /// tap adds -0.25 (1 to 0.75), and the toggled flag makes the next tap add +0.25 back to 1.
        /// </summary>
        void BtnRotate_Tapped(object sender, EventArgs e) {
            Device.BeginInvokeOnMainThread(() => {
                img.RelRotateTo(90);
                if(_isPortait) {
                    img.RelScaleTo(Ratio);
                }
                else {
                    img.RelScaleTo(-1 * Ratio);
                }
                _isPortait = !_isPortait;
            });
        }

        void ImgViewer_Tapped(object sender, EventArgs e) {
            Device.BeginInvokeOnMainThread(() => {
                // Only an opacity of exactly 0, reached after a completed fade-out, counts as
                // hidden. Any other value fades the frame out.
                if(FrmRotate.Opacity == 0) {
                    FrmRotate.FadeTo(1, 250 ,Easing.CubicIn);
                    if(_isProfile) {
                        LytCheckFake.IsVisible = false;
                    }
                }
                else {
                    FrmRotate.FadeTo(0, 250, Easing.CubicOut);
                    LytCheckFake.IsVisible = false;
                }
            });
        }
        /// <summary>
        /// Returning true in both branches means the base back handling never runs. A modal page
        /// also has its image source cleared before it is popped.
        /// </summary>
        protected override bool OnBackButtonPressed() {
            if(Navigation.ModalStack.Any()) {
                img.Source = null;
                Navigation.PopModalAsync();
                return true;
            }
            return true;
        }

        void CheckFake_Tapped(object sender, EventArgs e) {
            Device.BeginInvokeOnMainThread(() => {
                App.OpenPhotoChecker(ImageUrl);
            });
        }

        protected override void OnAppearing() {
            // The check-fake layout is shown only for admins, each time the page appears.
            if(AppHelper.IsAdmin()) {
                LytCheckFake.IsVisible = true;
            }
        }
    }
}
