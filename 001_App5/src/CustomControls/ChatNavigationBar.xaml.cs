/*
 * A chat header shows the contact's name and status. An options button opens a popup, and an
 * attach button shows a warning and then opens the platform photo gallery through
 * DependencyService. Image bytes come back as "ImageSelected" MessagingCenter messages, which the
 * constructor subscribes to, and are passed on to OnPhotoSelected listeners. Title taps reach
 * OnTitleClick handlers only after UpdateTitleClickedEvent runs.
 */
using System;
using App5.Code;
using App5.Models;
using App5.Views.Popups;
using FFImageLoading.Transformations;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatNavigationBar : ContentView
    {
        #region Variables to be passed from outside

        /// <summary>
        /// Holds no value of its own; reads and writes go straight to the label text.
        /// </summary>
        public string ChatToName
        {
            set
            {
                LblName.Text = value;
            }

            get
            {
                return LblName.Text;
            }
        }

        public string ChatToStatus
        {
            set
            {
                LblStatus.Text = value;
            }

            get
            {
                return LblStatus.Text;
            }
        }

        #endregion

        public delegate void PhotoSelected(byte[] PhotoBytes);

        public event Clicked OnTitleClick;
        public event PhotoSelected OnPhotoSelected;
        public ChatNavigationBar()
        {
            try
            {
                InitializeComponent();
                BtnOptions.Clicked += BtnMsgs_Clicked;
                BtnAttach.Clicked += BtnAttach_Clicked;
                // Any byte[] message sent under "ImageSelected" reaches this instance, whether or
                // not its own attach button started the pick.
                MessagingCenter.Subscribe<byte[]>(this, "ImageSelected", (args) => {
                    ImageRecieved(args);
                });
            }
            catch (Exception ex) { Crashes.TrackError(ex); }

        }



        void BtnAttach_Clicked(object sender, EventArgs e)
        {
            PickPhoto();
        }

        public void UpdateTitleClickedEvent()
        {
            // Adds only the handlers OnTitleClick holds right now; handlers added later are not
            // passed on, and calling this twice registers each handler twice.
            LblName.OnClick += OnTitleClick; ;
        }
        void BtnMsgs_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () => {
                try
                {
                    // Exceptions from the push are ignored, so a failed popup leaves the tap with
                    // no effect.
                    await PopupNavigation.Instance.PushAsync(new ChatOptionsPopup(), true);
                }
                catch
                {
                }         
         
            });
        }

        void BtnOpenMenu_Clicked(object sender, EventArgs e)
        {
          
        }

        void PickPhoto()
        {
            Device.BeginInvokeOnMainThread(async () => {
                await Application.Current.MainPage.DisplayAlert("Warning!", "Photos containing nudity or violence are not allowed. Otherwise your account will be banned.", "OK");
                // Because DisplayAlert is awaited, the gallery opens only after the user dismisses
                // the warning.
                DependencyService.Get<PhotoGalleryInterface>().BringUpPhotoGallery();

            });
        }

        void ImageRecieved(byte[] imageBytes)
        {
            // With no subscribers, the image bytes are dropped.
            OnPhotoSelected?.Invoke(imageBytes);
        }

        void ImgUserPhoto_Error(object sender, FFImageLoading.Forms.CachedImageEvents.ErrorEventArgs e)
        {
            
        }
    }
}
