/*
 * Shows the current user's profile in an editable form and sends the edited profile back.
 * OnAppearing renews a subscription for picked image bytes on every appearance, but it wires the
 * gestures and starts the profile load only the first time. The load runs off the UI thread and
 * then fills the form and CurrentProfile on the main thread. The interest tiles in
 * LayoutUserTopics and CurrentProfile.CommonLikes are kept in step by CreateTopicLabel and the
 * tile tap handlers, and a tile with ClassId "1" is the add tile. SaveChanges checks the picture
 * and gender, copies the form into CurrentProfile and posts it in the background.
 */
using App5.CustomControls;
using App5.ViewModels;
using App5.Views.Popups;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditProfile : RightNowContentPage
    {
        /// <summary>
        /// Label of the most recently created add tile, which that tile's tap handler blanks before
        /// it opens the topics popup.
        /// </summary>
        private Xamarin.Forms.Label _AddLabel;

        public EditProfile()
        {
            // SelectedBytes is static, so it is shared by every EditProfile; clearing it stops a
            // picture picked on an earlier instance from being saved with this one.
            SelectedBytes = null;
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {

            }
        }

        private void BtnOptions_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await PopupNavigation.Instance.PushAsync(new EditProfileOptionsPopup(), true);
            });
        }
        /// <summary>
        /// Records the topic both in CurrentProfile.CommonLikes, by name only, and as a removable
        /// tile inserted before the last child, which is the add tile when one exists. A null topic
        /// changes nothing.
        /// </summary>
        private void TopicsPopup_TopicIsSelected(SharedModel.SearchInterests_Result selectedTopic)
        {
            try
            {
                if (selectedTopic != null)
                {
                    CurrentProfile.CommonLikes.Add(new SharedModel.UserCommonLike() { Name = selectedTopic.CommonLikeName });
                    CreateTopicLabel(selectedTopic.CommonLikeName, selectedTopic.ID.ToString(), true);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Fetches the profile on the thread pool and applies it on the main thread; any failure of
        /// the fetch still hides the loading indicator.
        /// </summary>
        private void LoadProfileDate(string username)
        {
            Task.Run(async () =>
            {
                try
                {
                var result = await ViewModelOperations.UsersOperations.Instance.GetUserProfile(username);
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        try
                        {
                        this.CurrentProfile = result;
                       
                        if (!string.IsNullOrEmpty(result.Interests))
                        {
                            TxtAbout.Text = result.Interests.Trim();
                        }
                        lblNameValue.Text = result.Name.Trim();
                        // "Not Specified" becomes an empty field, so Age "Not Specified" shows ""
                        // while "25" shows "25".
                        lblAgeValue.Text = result.Age == "Not Specified" ? string.Empty : result.Age;
                        lblFacebookValue.Text = result.Facebook == "Not Specified" ? string.Empty : result.Facebook;
                        lblWhatsappValue.Text = result.Whatsapp == "Not Specified" ? string.Empty : result.Whatsapp;
                        lblKikValue.Text = result.Kik == "Not Specified" ? string.Empty : result.Kik;
                        // The country field is filled from Latitude, and SaveChanges writes it
                        // back to the same property.
                        lblCountryValue.Text = result.Latitude;
                        
                        // CurrentProfile is already set at this point, so these calls both
                        // highlight the gender and write the same value back; any other value
                        // leaves neither highlighted.
                        if (result.Gender == "Male")
                        {
                            Male_Tapped(null, null);
                        }
                        else if (result.Gender == "Female")
                        {
                            Female_Tapped(null, null);
                        }
                        if (string.IsNullOrEmpty(result.ImgUrl))
                        {
                            ImgProfilePic.Source = ImageSource.FromUri(new Uri("http://app-host.example/Images/default.png"));
                        }
                        else
                        {
                            ImgProfilePic.Source = ImageSource.FromUri(new Uri(result.ImgUrl));
                        }
                        // From here on the picture takes no input itself, so taps pass to whatever
                        // lies beneath it.
                        ImgProfilePic.InputTransparent = true;
                        LoadUserInterests(result.CommonLikes);
                        }
                        catch (Exception)
                        {
                        }
                        // This sits outside the inner try, so the indicator hides even if filling
                        // a field threw.
                        indLoading.IsVisible = false;
                    });
                }
                catch (Exception ex)
                {
                    Device.BeginInvokeOnMainThread(() => indLoading.IsVisible = false);
                }
            });
        }
        protected override bool OnBackButtonPressed()
        {
            this.Navigation.PopAsync();
            // Returning true after popping keeps the platform from handling back as well.
            return true;
        }
        /// <summary>
        /// OnAppearing runs on every appearance; this flag keeps handlers from being added again
        /// and a reload from overwriting edits in progress.
        /// </summary>
        bool _firstLoaded = true;
        protected override void OnAppearing()
        {
            // Renewed on each appearance because OnDisappearing removes it.
            MessagingCenter.Subscribe<byte[]>(this, "ImageSelected", (args) =>
            {
                ImageRecieved(args);
            });
            if(!_firstLoaded)
            {
                return;
            }
            _firstLoaded = false;
            NavigationPage.SetBackButtonTitle(this, "");
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, true);
            Title = "Edit Profile";
            indLoading.IsVisible = true;
            var ProfilePicTapGestureRecognizer = new TapGestureRecognizer();
            ProfilePicTapGestureRecognizer.Tapped += (s, e) =>
            {
                PickPhoto();
            };
            ImgProfilePic.GestureRecognizers.Add(ProfilePicTapGestureRecognizer);
            ImgPick.GestureRecognizers.Add(ProfilePicTapGestureRecognizer);

            var saveChanges = new TapGestureRecognizer();
            saveChanges.Tapped += (s, e) =>
            {
                SaveChanges();
            };
            LytSave.GestureRecognizers.Add(saveChanges);

            // TopicsPopup is a shared instance; the last entry of its SelectedInterests is taken
            // as the topic just chosen.
            PagesInstances.TopicsPopup.TopicIsSelected += () => TopicsPopup_TopicIsSelected(PagesInstances.TopicsPopup.SelectedInterests.Select(i => new SharedModel.SearchInterests_Result { ID = i.ID, CommonLikeName = i.CommonLikeName }).LastOrDefault());
            BtnOptions.Clicked += BtnOptions_Clicked;
            LoadProfileDate(App.CurrentUserId);
        }

        /// <summary>
        /// Rebuilds the tiles from the loaded likes. With two likes the layout holds two tiles plus
        /// a blank add tile; with none it holds one labelled add tile, and CommonLikes gets an
        /// empty list so later Add calls have a list to use.
        /// </summary>
        private void LoadUserInterests( List<SharedModel.UserCommonLike> result)
        {
            if(result!=null && result.Any())
            {
                LayoutUserTopics.Children.Clear();
                foreach (var cl in result)
                {
                    CreateTopicLabel(cl.Name, cl.ID.ToString(), false);
                }
                // Below four likes an add tile is appended; with exactly four, none is added,
                // which keeps at most four interest tiles.
                if(result.Count<4)
                {
                    // An empty-named tile with ClassId "1" shows the add icon and gets the popup
                    // handler, like the "Add Your Interests" tile.
                    CreateTopicLabel("","1", false);
                }
            }
            else
            {
                CreateTopicLabel("Add Your Interests", "1", false);
                CurrentProfile.CommonLikes = new List<SharedModel.UserCommonLike>();
            }
        }

        /// <summary>
        /// Builds one framed tile with ClassId equal to id. Id "1" shows the add icon; any other id
        /// shows the minus icon, and tapping that tile removes it.
        /// </summary>
        private void CreateTopicLabel(string name, string id, bool byInsert = false)
        {
            try
            {
                var p = new StackLayout() { Orientation = StackOrientation.Horizontal };
                var l = new Label { TextColor = Color.Gray, FontSize = 14, HorizontalTextAlignment = TextAlignment.Center, Text = name, ClassId = id };
                p.Children.Add(l);
                p.Children.Add(new Image { WidthRequest = 10, HeightRequest = 10, Source = id == "1" ? "add2.png" : "minus.png" });
                var fr = new Frame() { BackgroundColor = Color.White, CornerRadius = 10, Padding = new Thickness(10, 5, 10, 5), Margin = 5, HeightRequest = 35, Content = p, ClassId = id };
                if (name == "Add Your Interests" || (name == "" && id == "1"))
                {
                    this._AddLabel = l;
                    var t = new TapGestureRecognizer();
                    t.Tapped += (s, e) =>
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // Empties the label and collapses its width before the popup opens.
                            this._AddLabel.Text = "";
                            this._AddLabel.WidthRequest = 0;
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(PagesInstances.TopicsPopup, true);
                        });

                    };
                    fr.GestureRecognizers.Add(t);
                }
                else
                {
                    var t = new TapGestureRecognizer();
                    t.Tapped += (s, e) =>
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // Removes the first tile with this id and every like with this name,
                            // then restores an add tile if none is left; for example four tiles
                            // minus one gives three tiles plus an add tile.
                            LayoutUserTopics.Children.Remove(LayoutUserTopics.Children.FirstOrDefault(a => a.ClassId == id));
                            CurrentProfile.CommonLikes.RemoveAll(a => a.Name == name);
                            if (!LayoutUserTopics.Children.Any(a => a.ClassId == "1"))
                            {
                                CreateTopicLabel("", "1");
                            }
                        });
                    };
                    fr.GestureRecognizers.Add(t);
                }

                // Inserting before the last child keeps the add tile at the end: [A, B, add]
                // becomes [A, B, C, add].
                if (byInsert) LayoutUserTopics.Children.Insert(LayoutUserTopics.Children.Count - 1, fr);
                else
                {
                    LayoutUserTopics.Children.Add(fr);

                }
                // Five children means four interests plus the add tile, so the add tile is
                // dropped: [A, B, C, add] plus D leaves [A, B, C, D].
                if (LayoutUserTopics.Children.Count == 5)
                {
                    if(LayoutUserTopics.Children.Any(a => a.ClassId == "1"))
                    {
                        LayoutUserTopics.Children.Remove(LayoutUserTopics.Children.FirstOrDefault(a => a.ClassId == "1"));
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Resizes the received bytes with AppHelper.ResizePhotoAsync and keeps them in
        /// SelectedBytes for SaveChanges; the preview reads a new stream over those bytes.
        /// </summary>
        private void ImageRecieved(byte[] imageBytes)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                SelectedBytes = await AppHelper.ResizePhotoAsync(imageBytes, 600);
                // Show the taken/selected photo
                ImgProfilePic.Source = ImageSource.FromStream(() => new MemoryStream(SelectedBytes));
            });
        }

        private void BtnProfilePic_Clicked(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Static, so one value is shared by all instances of the page.
        /// </summary>
        private static byte[] SelectedBytes;
        /// <summary>
        /// Null until the load finishes; the gender handlers and SaveChanges edit it in place.
        /// </summary>
        private SharedModel.UserProfileEntity CurrentProfile;
        private void SaveChanges()
        {
            // CurrentProfile is null until the profile has loaded, so a tap before then does nothing.
            if (CurrentProfile == null)
                return;
            // A picture is required: either the stored ImgUrl passes App.CheckProfilePic or a new
            // picture has been picked.
            if(!App.CheckProfilePic(CurrentProfile.ImgUrl) && EditProfile.SelectedBytes == null )
            {
                DisplayAlert("Warning!", "You should add a profile picture.", "Ok");
                return;
            }
            if( string.IsNullOrEmpty(CurrentProfile.Gender))
            {
                DisplayAlert("Warning!", "You should select your gender", "Ok");
                return;
            }
            // Hides the check mark left by any earlier save before this one starts.
            ImgSelect.IsVisible = false;
            indLoading.IsVisible = true;
            // A non-numeric or empty age is saved as "-1": "30" stays "30", while "" and "abc"
            // both become "-1".
            if(int.TryParse(lblAgeValue.Text,out int age))
            {
                CurrentProfile.Age = age.ToString();
            }
            else
            {
                CurrentProfile.Age = "-1";
            }
            CurrentProfile.Latitude = this.lblCountryValue.Text;
            CurrentProfile.Facebook = this.lblFacebookValue.Text;
            CurrentProfile.Whatsapp = this.lblWhatsappValue.Text;
            CurrentProfile.Kik = this.lblKikValue.Text;
            // Without a new pick, ImgBytes keeps its current value.
            if (SelectedBytes != null )
            {
                this.CurrentProfile.ImgBytes = SelectedBytes;
            }
            
            CurrentProfile.Interests = TxtAbout.Text;
            // Posts the profile off the UI thread; an exception counts the same as a false result.
            Task.Run(async () =>
            {
                bool isSuccessed;
                try
                {
                    isSuccessed = await ViewModelOperations.UsersOperations.Instance.SetUserProfile(CurrentProfile);
                }
                catch (Exception)
                {
                    isSuccessed = false;
                }
                if(isSuccessed)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Success shows the check mark in place of the loading indicator.
                        ImgSelect.Source = "checked.png";
                        ImgSelect.IsVisible = true;
                        indLoading.IsVisible = false;
                    });
                }
                else
                {
                    // On failure the loading indicator is hidden and the check mark stays
                    // hidden.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        indLoading.IsVisible = false;
                        await DisplayAlert("Error!", "Error occurred please try again later.", "Ok");
                    });
                }
            });
        }

        /// <summary>
        /// Ends the image subscription that OnAppearing renews on each appearance.
        /// </summary>
        protected override void OnDisappearing()
        {
            MessagingCenter.Unsubscribe<byte[]>(this, "ImageSelected");
        }

        /// <summary>
        /// Highlights Male and resets Female. Before the profile has loaded only the colours
        /// change, since Gender is written only when CurrentProfile is set.
        /// </summary>
        void Male_Tapped(object sender, System.EventArgs e)
        {
            FrmMale.BackgroundColor = Color.FromHex("#dddb00");
            FrmFemale.BackgroundColor = Color.FromHex("#f4f4f4");
            LblMale.TextColor = Color.White;
            LblFemale.TextColor = Color.Black;
            if (CurrentProfile != null)
                CurrentProfile.Gender = "Male";
        }
        /// <summary>
        /// Mirrors Male_Tapped with the roles of the two frames swapped.
        /// </summary>
        void Female_Tapped(object sender, System.EventArgs e)
        {
            FrmFemale.BackgroundColor = Color.FromHex("#dddb00");
            FrmMale.BackgroundColor = Color.FromHex("#f4f4f4");
            LblFemale.TextColor = Color.White;
            LblMale.TextColor = Color.Black;
            if (CurrentProfile != null)
                CurrentProfile.Gender = "Female";
        }
    }
}
