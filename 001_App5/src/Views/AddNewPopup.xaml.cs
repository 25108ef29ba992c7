/*
 * A page for composing a post from text, one picked image or video, and a chosen mood or topic,
 * which it then sends to the server. Choices arrive through an "ImageSelected" message and through
 * events raised by shared popup pages. These are subscribed in OnAppearing and removed in
 * OnDisappearing. Each handler stores its choice in the page fields and calls UpdateSendButton,
 * which sets currentState from those same fields. Publish_Tapped runs SubmitPost only when
 * currentState is Enabeled, and SubmitPost holds it at Running until the server answers.
 */
using App5.Code;
using App5.LocalDB;
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddNewPopup : ContentPage
    {
        /// <summary>
        /// Resized image bytes from ImageRecieved. They are cleared when a video is chosen, when
        /// the preview is removed, or when the page disappears; when non-null they are sent
        /// base64-encoded.
        /// </summary>
        byte[] _selectedBytes = null;
        /// <summary>
        /// Holds either a mood id or a topic ID, whichever was selected last, and currentType tells
        /// which. SubmitPost sends it as MoodId for TextPostWithMood and as TopicId otherwise.
        /// </summary>
        Guid? _selectedMoodId = null;
        String _selectedVideo = null;
        /// <summary>
        /// Starts as TextPost. The mood and topic handlers change it, and SubmitPost may switch it
        /// to SinglePost.
        /// </summary>
        PostType currentType = PostType.TextPost;
        /// <summary>
        /// Starts Disabled so nothing can be published until UpdateSendButton finds some content.
        /// </summary>
        ProcessState currentState = ProcessState.Disabled;
        public AddNewPopup()
        {
            // Any exception during setup is caught and ignored, so the page is still constructed.
            try
            {
                InitializeComponent();

                currentState = ProcessState.Disabled;
                _selectedMoodId = null;
                currentType = PostType.TextPost;

                ImgProfile.Source = App.CurrentAndroidOptions.UserImg;

                // The width is nullable and only applied when set. For example, a width of 400
                // gives a 350-wide preview and a 300-wide message box.
                if (App.CurrentAndroidOptions.CurrentScreenWidth != null)
                {
                    ImgPreview.WidthRequest = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 50;
                    txtMsg.WidthRequest = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 100;
                }

            }
            catch
            {
            }
        }


        void SubmitPost()
        {
            // The body reads controls and shows alerts, so it runs on the main thread. The checks
            // run in order: nothing entered, a topic without text, then bad words; each returns
            // before the request is made.
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {


                    if (String.IsNullOrEmpty(txtMsg.Text) && _selectedBytes == null && _selectedMoodId == null && String.IsNullOrEmpty(_selectedVideo))
                    {
                        await DisplayAlert("Come on", "You should write something, or choose one of available options", "OK");
                        return;
                    }

                    //Check for TextPost
                    if (currentType == PostType.Topic && String.IsNullOrEmpty(txtMsg.Text))
                    {
                        await DisplayAlert("Write Something", "Please write some text about selected topic.", "OK");
                        return;
                    }

                    //Check BadWords
                    if (!String.IsNullOrEmpty(txtMsg.Text) && PervertsFighter.ContainsBadWord(txtMsg.Text))
                    {
                        await DisplayAlert("Warning!", "You're using some bad words which are not allowed here", "OK");
                        // The whole message is cleared, not just the offending words.
                        txtMsg.Text = String.Empty;
                        return;
                    }


                    // Swaps the send label for the spinner and marks the state Running, so
                    // Publish_Tapped ignores further taps while the request is in flight.
                    LblSend.IsVisible = false;
                    IndLoading.IsVisible = true;
                    currentState = ProcessState.Running;


                    // With no image, an empty string is sent rather than null.
                    string imgBase64 = string.Empty;
                    if (_selectedBytes != null)
                        imgBase64 = System.Convert.ToBase64String(_selectedBytes);


                    // A null or Guid.Empty value both count here as no mood chosen, so a
                    // media-only post becomes a single post.
                    if ((_selectedMoodId == null || _selectedMoodId == Guid.Empty) && String.IsNullOrEmpty(txtMsg.Text))
                    {
                        // For example, a photo with no text and no mood becomes a SinglePost.
                        // currentType keeps that value for any later attempt from this page.
                        if (_selectedBytes != null || !String.IsNullOrEmpty(_selectedVideo))
                            currentType = PostType.SinglePost;
                    }

                    // The two shapes differ only in where _selectedMoodId goes and in AppVersion.
                    // The mood branch sends it as MoodId with a null TopicId and adds AppVersion.
                    // The other branch sends a null MoodId and passes _selectedMoodId as TopicId,
                    // which is null for plain text and single posts. PostTypeId is the enum's
                    // integer value as a string, and Content is always the text prefixed with "&".
                    Dictionary<string, object> data;
                    if (currentType == PostType.TextPostWithMood)
                    {
                        data = new Dictionary<string, object>
                        {
                            { "Name" , App.CurrentUserName} ,
                            { "UserId", App.CurrentUserId} ,
                            { "Content", "&" + txtMsg.Text},
                            { "MoodId", _selectedMoodId} ,
                            { "ImgBytes",imgBase64} ,
                            { "VideoLink",_selectedVideo} ,
                            { "IsSelfie" , false },
                            {"PostTypeId", ((int)currentType).ToString()} ,
                            {"TopicId",null} ,
                            {"AppVersion",VersionTracking.CurrentVersion }
                        };
                    }
                    else
                    {

                        data = new Dictionary<string, object>
                        {
                            { "Name" , App.CurrentUserName} ,
                            { "UserId", App.CurrentUserId} ,
                            { "Content", "&" + txtMsg.Text},
                            { "MoodId", null} ,
                            { "ImgBytes",imgBase64} ,
                            { "VideoLink",_selectedVideo} ,
                            { "IsSelfie" , false },
                            {"PostTypeId", ((int)currentType).ToString()} ,
                            { "TopicId",_selectedMoodId} ,
                        };

                    }


                    // The reply is a string code, and only "1", "2" and "0" are handled below.
                    String response = await LanberaApiClient.Instance.PostRequest<Dictionary<string, object>, String>("Posts/SubmitPost", data, true);
                    switch (response)
                    {
                        case "1":
                            {
                                // On success, points are refreshed before the posts page is
                                // reloaded and the page is popped. currentState stays Running, so
                                // no second submission can start before the pop.
                                Device.BeginInvokeOnMainThread(async () =>
                                {
                                    await App.UpdatePoints();

                                    if (PagesInstances.PostsPage != null)
                                        PagesInstances.PostsPage.ReloadPosts(PostType.All);

                                    await Xamarin.Forms.Shell.Current.Navigation.PopAsync();
                                });
                                break;
                            }
                        case "2":
                            {
                                // Code "2" means a post was made too recently; the button is
                                // restored so the user can retry later.
                                currentState = ProcessState.Enabeled;
                                LblSend.IsVisible = true;
                                IndLoading.IsVisible = false;
                                await DisplayAlert("Error!", "You have posted few minutes ago, please wait a while before posting again", "OK");
                                break;
                            }
                        case "0":
                            {
                                LblSend.IsVisible = true;
                                IndLoading.IsVisible = false;
                                currentState = ProcessState.Enabeled;
                                await DisplayAlert("Error!", "Operation failed! Please try again later", "OK");
                                break;
                            }
                    }

                }
                catch
                {
                    // Any exception, including one thrown by the request, restores the send button
                    // and shows the same message as code "0".
                    LblSend.IsVisible = true;
                    IndLoading.IsVisible = false;
                    currentState = ProcessState.Enabeled;
                    await DisplayAlert("Error!", "Operation failed! Please try again later", "OK");
                }
            });
        }


        /// <summary>
        /// Only Enabeled passes, so an empty form and an in-flight submission both drop the tap.
        /// </summary>
        private void Publish_Tapped(object sender, EventArgs e)
        {
            if (currentState == ProcessState.Disabled || currentState == ProcessState.Running)
                return;

            SubmitPost();
        }

        private void PostOptions_Tapped(object sender, EventArgs e)
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // The tap parameter is parsed as an int and cast to PostOption. An unmatched
                    // number reaches default and returns, and a non-numeric parameter throws into
                    // the empty catch.
                    switch ((PostOption)int.Parse(((TappedEventArgs)e).Parameter.ToString()))
                    {
                        default:
                            return;
                        case PostOption.Photo:
                            {
                                // This call is not awaited. The page receives image bytes only
                                // through the "ImageSelected" message subscribed in OnAppearing.
                                AppHelper.PickPhoto();
                                break;
                            }
                        case PostOption.Mood:
                            {
                                // The popups are shared instances from PagesInstances, and their
                                // selection events are wired in OnAppearing.
                                await PopupNavigation.Instance.PushAsync(PagesInstances.MoodsPopup);
                                break;
                            }
                        case PostOption.Youtube:
                            {
                                await PopupNavigation.Instance.PushAsync(PagesInstances.VideoPopup);
                                break;
                            }
                        case PostOption.Topic:
                            {
                                await PopupNavigation.Instance.PushAsync(PagesInstances.TopicsPopup);
                                break;
                            }

                    }
                }
                catch
                {
                }
            });
        }

        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (App.CurrentAndroidOptions != null)
                {
                    // The rules panel stays visible unless the stored flag is true; a null flag
                    // counts as not yet understood.
                    LytPostingRules.IsVisible = !(App.CurrentAndroidOptions.UnderstoodPostingRules.HasValue && App.CurrentAndroidOptions.UnderstoodPostingRules.Value);
                }
            });


            // Each subscription here is undone in OnDisappearing, so every appearance adds exactly
            // one handler of each kind.
            MessagingCenter.Subscribe<byte[]>(this, "ImageSelected", ImageRecieved);
            PagesInstances.MoodsPopup.MoodIsSelected += MoodsPopup_MoodIsSelected;
            PagesInstances.TopicsPopup.TopicIsSelected += TopicsPopup_TopicIsSelected;
            PagesInstances.VideoPopup.VideoIsSelected += VideoPopup_VideoIsSelected;
        }

        private void MoodsPopup_MoodIsSelected(MoodType selectedMood)
        {
            try
            {
                // If the Guid conversion or anything after it throws, the catch falls back to a
                // plain text post.
                _selectedMoodId = new Guid(selectedMood.Id);
                LblSelectedTopic.Text = selectedMood.Type;
                // The image name is built from the mood type with "#" removed; for example,
                // "#happy" gives "smiley_happy.png".
                ImgSelect.Source = $"smiley_{selectedMood.Type.Replace("#", "")}.png";
                currentType = PostType.TextPostWithMood;
                UpdateSendButton();
            }
            catch
            {
                // Clears the mood choice but leaves LblSelectedTopic showing its last text.
                currentType = PostType.TextPost;
                ImgSelect.Source = null;
                _selectedMoodId = null;
                UpdateSendButton();
            }

        }

        private void TopicsPopup_TopicIsSelected()
        {
            try
            {
                // Only the first selected interest is used. An empty selection leaves the current
                // choice unchanged.
                if (PagesInstances.TopicsPopup != null && PagesInstances.TopicsPopup.SelectedInterests.Any())
                {
                    var topic = PagesInstances.TopicsPopup.SelectedInterests.FirstOrDefault();
                    _selectedMoodId = topic.ID;
                    LblSelectedTopic.Text = topic.CommonLikeName;
                    ImgSelect.Source = "smiley_post.png";
                    currentType = PostType.Topic;
                    UpdateSendButton();
                }
            }
            catch
            {
                currentType = PostType.TextPost;
                ImgSelect.Source = null;
                _selectedMoodId = null;
                UpdateSendButton();
            }
        }

        private void VideoPopup_VideoIsSelected(string selectedVideo, string thumbnail)
        {

            Device.BeginInvokeOnMainThread(() =>
            {
                // A video replaces any picked image by clearing _selectedBytes, and the thumbnail
                // becomes the preview.
                _selectedVideo = selectedVideo;
                _selectedBytes = null;
                ImgPreview.Source = thumbnail;
                LytImgPreview.IsVisible = true;
                UpdateSendButton();
            });
        }


        protected override void OnDisappearing()
        {
            // Detaches everything attached in OnAppearing and drops the image bytes. Text, video
            // and mood or topic are kept.
            MessagingCenter.Unsubscribe<byte[]>(this, "ImageSelected");
            PagesInstances.MoodsPopup.MoodIsSelected -= MoodsPopup_MoodIsSelected;
            PagesInstances.TopicsPopup.TopicIsSelected -= TopicsPopup_TopicIsSelected;
            PagesInstances.VideoPopup.VideoIsSelected -= VideoPopup_VideoIsSelected;
            _selectedBytes = null;
        }

        void ImageRecieved(byte[] imageBytes)
        {
            Device.BeginInvokeOnMainThread(async () =>
             {
                 // The image is resized (argument 500) before being stored. The preview stream
                 // reads _selectedBytes when the image loads, and _selectedVideo is left as it is.
                 _selectedBytes = await AppHelper.ResizePhotoAsync(imageBytes, 500);
                 ImgPreview.Source = ImageSource.FromStream(() => { return new MemoryStream(_selectedBytes); });
                 LytImgPreview.IsVisible = true;
                 UpdateSendButton();
             });
        }

        private void TapDeletePic_Tapped(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// The button is enabled when any one of image, text, mood or topic id, or video is
        /// present; all four must be empty to disable it.
        /// </summary>
        void UpdateSendButton()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_selectedBytes == null && string.IsNullOrEmpty(txtMsg.Text) && _selectedMoodId == null && String.IsNullOrEmpty(_selectedVideo))
                {
                    LblSend.TextColor = Color.Gray;
                    currentState = ProcessState.Disabled;
                }
                else
                {
                    LblSend.TextColor = Color.Blue;
                    currentState = ProcessState.Enabeled;
                }
            });

        }

        /// <summary>
        /// Removing the preview clears both the image and the video, then re-evaluates the send
        /// button.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {


            Device.BeginInvokeOnMainThread(() =>
            {
                _selectedBytes = null;
                _selectedVideo = null;
                ImgPreview.Source = null;
                LytImgPreview.IsVisible = false;
                UpdateSendButton();
            });
        }

        private void txtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The entry is redrawn, then the send state is re-evaluated on every keystroke.
            txtMsg.Invalidate();
            UpdateSendButton();
        }

        private void BtnUnderstand_Clicked(object sender, EventArgs e)
        {

            Device.BeginInvokeOnMainThread(async () =>
            {
                // The flag is saved to the local UserLocalInfo table first. The panel then fades
                // over 250 ms and is hidden so it no longer takes up layout space.
                if (App.CurrentAndroidOptions != null)
                {
                    App.CurrentAndroidOptions.UnderstoodPostingRules = true;
                    App.CurrentDb.SaveChanges(LocalDBTables.UserLocalInfo);

                    await LytPostingRules.FadeTo(0, 250);

                    LytPostingRules.IsVisible = false;
                }
            });

        }
    }
}
