/*
 * Lets the signed-in user view and edit their own profile. On first appearance, OnAppearing wires
 * the tap handlers, hooks the shared topics popup and calls LoadProfileDate, which fetches the
 * profile into CurrentProfile and fills the form from it. Interests are drawn as tappable frames
 * in LayoutUserTopics, and an "add" frame with ClassId "1" opens the topics popup. A photo that
 * arrives through the "ImageSelected" message is resized and kept in SelectedBytes. SaveChanges
 * copies the form back into CurrentProfile, posts it, and on success calls LoadProfileDate again
 * so the form shows what the server stored.
 */
using App5.ViewModelOperations;

using Rg.Plugins.Popup.Services;

using SharedModel;

using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditProfile : ContentPage
    {
        /// <summary>
        /// Makes the one-time setup in OnAppearing run only on the first appearance of this
        /// instance; later appearances only subscribe to "ImageSelected" again.
        /// </summary>
        private bool _firstLoaded = true;
        /// <summary>
        /// Label of the most recently created add frame. The add frame's tap handler blanks this
        /// label before it opens the topics popup.
        /// </summary>
        Label _AddLabel;
        /// <summary>
        /// Static, but cleared when a new EditProfile is created, so a photo picked here is
        /// sent with each save of this page until another photo replaces it.
        /// </summary>
        static byte[]? SelectedBytes;
        /// <summary>
        /// Null until LoadProfileDate gets a result. The gender handlers, the topic handlers and
        /// SaveChanges change this object, and SaveChanges posts it whole.
        /// </summary>
        UserProfileEntity? CurrentProfile;
        public EditProfile()
        {
            // Clears any photo bytes kept from an earlier EditProfile, so a new page does not
            // upload a photo picked on an earlier one.
            SelectedBytes = null;
            try
            {
                InitializeComponent();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Runs when the shared topics popup raises TopicIsSelected. It replaces the shown topics
        /// with the popup's current selection and ignores an empty selection, so the current list
        /// stays as it is.
        /// </summary>
        private void TopicsPopup_TopicIsSelected()
        {
            try
            {
                if (PagesInstances.TopicsPopup != null && PagesInstances.TopicsPopup.SelectedInterests.Any())
                {

                    LoadUserInterests(PagesInstances.TopicsPopup.SelectedInterests);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Queues the request on the main thread and passes App.CurrentUserId as both id and
        /// currentUserId. The UI controls are only touched after the await, inside that queued
        /// delegate.
        /// </summary>
        private void LoadProfileDate()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var result = await LanberaApiClient.Instance.GetRequest<UserProfileEntity>("UserProfile/GetProfile?id=" + App.CurrentUserId + "&currentUserId=" + App.CurrentUserId);
                    if (result != null)
                    {
                        CurrentProfile = result;
                        // Interests holds the free "about" text, not the topic list; the topics
                        // come from CommonLikes further down.
                        if (!string.IsNullOrEmpty(result.Interests))
                        {
                            TxtAbout.Text = result.Interests.Trim();
                        }
                      
                        if (result.IsAnonymous)
                        {
                            LytRegister.IsVisible = true;
                        }
                        lblNameValue.Text = result.Name.Trim();
                        // "Not Specified" from the server becomes an empty field. SaveChanges then
                        // sends back the empty text (or "-1" for age) instead of the placeholder.
                        lblAgeValue.Text = result.Age == "Not Specified" ? string.Empty : result.Age;
                        lblFacebookValue.Text = result.Facebook == "Not Specified" ? string.Empty : result.Facebook;
                        lblWhatsappValue.Text = result.Whatsapp == "Not Specified" ? string.Empty : result.Whatsapp;
                        lblKikValue.Text = result.Kik == "Not Specified" ? string.Empty : result.Kik;
                        // The country label shows the Latitude field, and SaveChanges writes the
                        // label back into Latitude, so the value makes a round trip through this
                        // field.
                        lblCountryValue.Text = result.Latitude;

                        // The gender frames are highlighted by calling the tap handlers with null
                        // arguments; they also set CurrentProfile.Gender. Any other value leaves
                        // both frames unhighlighted and Gender unchanged.
                        if (result.Gender == "Male")
                        {

                            Male_Tapped(null, null);
                        }
                        else if (result.Gender == "Female")
                        {
                            Female_Tapped(null, null);

                        }
                        // The image URL cached in the local options is compared with the one shown
                        // now, so the local database is written only when the URL changed. An
                        // empty ImgUrl counts as the default image URL.
                        var lastImg = App.CurrentAndroidOptions.UserImg;
                        string urlToBeSaved;
                        if (string.IsNullOrEmpty(result.ImgUrl))
                        {
                            ImgProfilePic.Source = new UriImageSource
                            {
                                Uri = new Uri(ServerAddress.Resolve("http://profiles.example/Images/default.png")),
                            };
                            urlToBeSaved = ServerAddress.Resolve("http://profiles.example/Images/default.png");
                        }
                        else
                        {
                            ImgProfilePic.Source = new UriImageSource
                            {
                                Uri = new Uri(result.ImgUrl),
                            };
                            urlToBeSaved = result.ImgUrl;
                        }

                        if (lastImg != urlToBeSaved)
                        {
                            App.CurrentAndroidOptions.UserImg = urlToBeSaved;
                            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);
                        }


                        // With InputTransparent set, the image no longer takes taps, so the photo
                        // tap added in OnAppearing no longer fires on it after a load and ImgPick
                        // remains the way to pick a photo.
                        ImgProfilePic.InputTransparent = true;
                        LoadUserInterests(result.CommonLikes);
                        // The loading indicator is hidden only on success; after an error alert it
                        // stays visible.
                        indLoading.IsVisible = false;
                    }
                    else
                    {
                        await DisplayAlert("Error!", "Error occurred please try again later.", "Ok");
                    }
                }
                catch (Exception ex)
                {
                    _ = ex;
                    await DisplayAlert("Error!", "Error occurred please try again later.", "Ok");
                }
            });
        }

        /// <summary>
        /// Pops this page itself and returns true to mark the back press as handled. The pop is not
        /// awaited, so only an exception thrown before PopAsync returns leads to false.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            try
            {
                Navigation.PopAsync();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        protected override void OnAppearing()
        {
            try
            {
                // Subscribes on every appearance because OnDisappearing unsubscribes, so images
                // are only received while this page is visible.
                MessagingCenter.Subscribe<byte[]>(this, "ImageSelected", (args) =>
                {
                    ImageRecieved(args);
                });

                if (!_firstLoaded)
                {
                    return;
                }
                _firstLoaded = false;


                NavigationPage.SetBackButtonTitle(this, "");
                NavigationPage.SetHasNavigationBar(this, true);
                Title = "Edit Profile";
                indLoading.IsVisible = true;


                // Two recognizers are created because a gesture recognizer instance is attached to
                // a single view; both start the same picker, whose result comes back through the
                // "ImageSelected" message.
                var PhotoTap = new TapGestureRecognizer();
                PhotoTap.Tapped += (s, e) =>
                {

                    AppHelper.PickPhoto();
                };
                ImgProfilePic.GestureRecognizers.Add(PhotoTap);

                var PhotoTap2 = new TapGestureRecognizer();
                PhotoTap2.Tapped += (s, e) =>
                {

                    AppHelper.PickPhoto();
                };
                ImgPick.GestureRecognizers.Add(PhotoTap2);



                var SaveTap = new TapGestureRecognizer();
                SaveTap.Tapped += (s, e) =>
                {
                    SaveChanges();
                };
                LytSave.GestureRecognizers.Add(SaveTap);


                // The popup is a shared instance held in PagesInstances, so this handler stays
                // attached to that shared object. The _firstLoaded guard keeps it from being added
                // more than once per page.
                PagesInstances.TopicsPopup.TopicIsSelected += TopicsPopup_TopicIsSelected;
                LoadProfileDate();
            }
            catch (Exception ex)
            {

                // Setup errors are only reported to App Center Crashes; the page stays open in
                // whatever state it reached.
                Microsoft.AppCenter.Crashes.Crashes.TrackError(ex);
            }
        }

        protected override void OnDisappearing()
        {

            MessagingCenter.Unsubscribe<byte[]>(this, "ImageSelected");
        }

        /// <summary>
        /// Rebuilds both the topic frames and CurrentProfile.CommonLikes from the server's list,
        /// copying only ID and Name. For example, 2 likes give 2 topic frames plus an empty add
        /// frame. 4 likes give no add frame, and null or empty gives one "Add Your Interests"
        /// frame.
        /// </summary>
        void LoadUserInterests(List<UserCommonLike> result)
        {
            if (result is not null && result.Any())
            {
                LayoutUserTopics.Children.Clear();
                this.CurrentProfile.CommonLikes = new List<UserCommonLike>();
                foreach (var like in result)
                {
                    this.CurrentProfile.CommonLikes.Add(new UserCommonLike() { ID = like.ID, Name = like.Name });
                    this.CreateTopicLabel(like.Name, like.ID.ToString());
                }
                if (result.Count < 4)
                {
                    this.CreateTopicLabel("", "1");
                }

            }
            else
            {
                LayoutUserTopics.Children.Clear();
                this.CreateTopicLabel("Add Your Interests", "1");
                this.CurrentProfile.CommonLikes = new List<UserCommonLike>();
            }
        }

        /// <summary>
        /// Same rebuild for the popup's selection, taking the name from CommonLikeName. The popup's
        /// list replaces the current topics rather than being merged into them.
        /// </summary>
        void LoadUserInterests(List<GetInterests_Result> result)
        {
            if (result is not null && result.Any())
            {
                CurrentProfile.CommonLikes = new List<UserCommonLike>();
                LayoutUserTopics.Children.Clear();
                foreach (var like in result)
                {
                    this.CurrentProfile.CommonLikes.Add(new UserCommonLike() { ID = like.ID, Name = like.CommonLikeName });
                    this.CreateTopicLabel(like.CommonLikeName, like.ID.ToString());
                }
                if (result.Count < 4)
                {
                    this.CreateTopicLabel("", "1");
                }

            }
            else
            {
                LayoutUserTopics.Children.Clear();
                this.CreateTopicLabel("Add Your Interests", "1");
                this.CurrentProfile.CommonLikes = new List<UserCommonLike>();
            }
        }
        /// <summary>
        /// Builds one topic chip: a bordered frame that holds a label and an icon, with ClassId set
        /// to id on both the label and the frame. Id "1" marks the add chip (add2.png), and any
        /// other id gets minus.png and removes itself when tapped. With byInsert the chip goes just
        /// before the last child, otherwise it is appended.
        /// </summary>
        private void CreateTopicLabel(string name, string id, bool byInsert = false)
        {
            try
            {
                StackLayout stack = new StackLayout()
                {
                    Orientation = StackOrientation.Horizontal
                };


                var lbl = new Label
                {
                    TextColor = Color.Gray,
                    FontSize = 14,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,

                    VerticalOptions = LayoutOptions.Center,
                    Text = name,
                    ClassId = id
                };
                stack.Children.Add(lbl);
                var icoDelete = new Image()
                {
                    WidthRequest = 10,
                    HeightRequest = 10,
                    Source = id == "1" ? "add2.png" : "minus.png",
                };
                stack.Children.Add(icoDelete);

                var Frm = new Frame
                {
                    BorderColor = Color.FromHex("#df8543"),

                    CornerRadius = 10,
                    Padding = new Thickness(10, 5, 10, 5),
                    Margin = 5,
                    HeightRequest = 35,

                    Content = stack,

                    ClassId = id
                };

                // The add behaviour is chosen by the text, not the id. A chip with id "1" and a
                // real name would get the remove handler but still show the add icon.
                if (name == "Add Your Interests" || name == "")
                {
                    _AddLabel = lbl;
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (s, e) =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            try
                            {
                                // The placeholder text and width are cleared first, so the chip
                                // shrinks while the popup opens in multi-select mode.
                                _AddLabel.Text = "";
                                _AddLabel.WidthRequest = 0;
                                
                                PagesInstances.TopicsPopup.IsMultiple = true;

                                await PopupNavigation.Instance.PushAsync(PagesInstances.TopicsPopup, true);
                            }
                            catch
                            {

                            }
                        });
                    };
                    Frm.GestureRecognizers.Add(tap);
                }
                else
                {
                    var tap = new TapGestureRecognizer();
                    tap.Tapped += (s, e) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Removes the first frame whose ClassId matches and every like with
                            // the same name, so the layout and CurrentProfile.CommonLikes stay in
                            // step.
                            LayoutUserTopics.Children.Remove(LayoutUserTopics.Children.FirstOrDefault(a => a.ClassId == id));
                            CurrentProfile.CommonLikes.RemoveAll(a => a.Name == name);

                            // Brings back an add chip once none is left. For example, removing one
                            // of 4 topics leaves 3 topics plus a new add chip appended at the end.
                            if (!LayoutUserTopics.Children.Any(a => a.ClassId == "1"))
                            {
                                CreateTopicLabel("","1");
                            }
                        });
                    };
                    Frm.GestureRecognizers.Add(tap);
                }
                if (byInsert)
                {
                    LayoutUserTopics.Children.Insert(LayoutUserTopics.Children.Count - 1, Frm);

                }
                else
                {
                    LayoutUserTopics.Children.Add(Frm);

                }
                // Five children is the limit: when the fifth child is added, any add chip is
                // removed, so at most four topics sit beside an add chip.
                if (LayoutUserTopics.Children.Count == 5)
                {
                    if (LayoutUserTopics.Children.Any(a => a.ClassId == "1"))
                    {
                        LayoutUserTopics.Children.Remove(LayoutUserTopics.Children.FirstOrDefault(a => a.ClassId == "1"));
                    }
                }
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// The resize runs on the main thread, and its result is kept for SaveChanges. The stream
        /// factory makes a new MemoryStream over SelectedBytes each time the image source asks for
        /// one.
        /// </summary>
        void ImageRecieved(byte[] imageBytes)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                SelectedBytes = await AppHelper.ResizePhotoAsync(imageBytes, 600);

                ImgProfilePic.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(SelectedBytes));
            });
        }

        private void BtnProfilePic_Clicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checks first: the profile needs either a picture accepted by App.CheckProfilePic or a
        /// newly picked one, and it needs a gender; otherwise an alert is shown and nothing is
        /// sent.
        /// </summary>
        void SaveChanges()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (!App.CheckProfilePic(CurrentProfile.ImgUrl) && SelectedBytes is null)
                    {
                        await DisplayAlert("Warning!", "You should add a profile picture.", "Ok");
                        return;
                    }
                    if (string.IsNullOrEmpty(CurrentProfile.Gender))
                    {
                        await DisplayAlert("Warning!", "You should select your gender", "Ok");
                        return;
                    }
                    // The check mark is hidden and the spinner shown while saving. On failure or
                    // an exception the spinner stays visible.
                    ImgSelect.IsVisible = false;
                    indLoading.IsVisible = true;

                    // Age text "25" is sent as "25"; empty or non-numeric text such as "abc" is
                    // sent as "-1".
                    if (int.TryParse(lblAgeValue.Text, out int _age))
                    {
                        CurrentProfile.Age = _age.ToString();
                    }
                    else
                    {
                        CurrentProfile.Age = "-1";
                    }
                    CurrentProfile.Latitude = lblCountryValue.Text;

                    CurrentProfile.Facebook = lblFacebookValue.Text;
                    CurrentProfile.Whatsapp = lblWhatsappValue.Text;
                    CurrentProfile.Kik = lblKikValue.Text;


                    // ImgBytes is set only when a new photo was picked, so the server keeps the
                    // existing picture when no photo was picked.
                    if (SelectedBytes != null)
                    {

                        CurrentProfile.ImgBytes = SelectedBytes;
                    }

                    CurrentProfile.Interests = TxtAbout.Text;
                    var result = await LanberaApiClient.Instance.PostRequest<UserProfileEntity, bool>("UserProfile/UpdateProfile", CurrentProfile);

                    if (result)
                    {
                        ImgSelect.Source = "checked.png";
                        ImgSelect.IsVisible = true;
                        indLoading.IsVisible = false;
                        // Reloads from the server so the form and image show the saved state; the
                        // reload also resets the topic chips.
                        LoadProfileDate();
                    }
                    else
                    {
                        await DisplayAlert("Error!", "Error occurred please try again later.", "Ok");
                    }
                }
                catch (Exception ex)
                {


                    _ = ex;
                    await DisplayAlert("Error!", "Error occurred please try again later.", "Ok");
                }
            });


        }

        /// <summary>
        /// Highlights the male option and sets Gender only once a profile has been loaded.
        /// </summary>
        private void Male_Tapped(object sender, EventArgs e)
        {
            try
            {
                FrmMale.BackgroundColor = Color.WhiteSmoke;
                FrmFemale.BackgroundColor = Color.Transparent;

                LblMale.TextColor = Color.Black;
                LblFemale.TextColor = Color.LightGray;
                if (CurrentProfile is not null)
                {
                    CurrentProfile.Gender = "Male";
                }
            }
            catch (Exception)
            {


            }
        }
        /// <summary>
        /// Mirror of Male_Tapped. Here Gender is set without a null check, so if no profile is
        /// loaded yet, the resulting exception is caught after the colors have already changed.
        /// </summary>
        private void Female_Tapped(object sender, EventArgs e)
        {
            try
            {
                FrmFemale.BackgroundColor = Color.WhiteSmoke;
                FrmMale.BackgroundColor = Color.Transparent;

                LblFemale.TextColor = Color.Black;
                LblMale.TextColor = Color.LightGray;
                CurrentProfile.Gender = "Female";
            }
            catch (Exception)
            {


            }
        }

        /// <summary>
        /// Opens a new EditProfileOptionsPopup on each tap.
        /// </summary>
        private void OpenSettingsTap_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await PopupNavigation.Instance.PushAsync(new Views.Popups.EditProfileOptionsPopup(), true);
                }
                catch
                {
                }
            });
        }

        private void TxtAbout_TextChanged(object sender, TextChangedEventArgs e)
        {
            TxtAbout.Invalidate();
        }

        /// <summary>
        /// Navigates by the Shell route "UpdateLoginData".
        /// </summary>
        private void LytUpdateLoginTab_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await Shell.Current.GoToAsync("UpdateLoginData");

            });




        }

        /// <summary>
        /// Shows the picture URL stored on the server. A photo picked but not yet saved is not
        /// shown here.
        /// </summary>
        private void GestViewPic_Tapped(object sender, EventArgs e)
        {
            if (CurrentProfile is not null)
            {
                App.OpenPhotoViewer(CurrentProfile.ImgUrl, true);
            }
        }
    }
}
