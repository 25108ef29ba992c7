/*
 * Shows another user's profile and lets the current user follow, stalk, message or (for the listed
 * moderator names) block that user. The constructor wires the tap handlers, which read the target
 * from the shared App.CurrentTargetedUserName/Id fields, and then starts LoadProfile on a
 * background task. LoadProfile awaits the profile from UsersOperations and queues every control
 * update onto the main thread. The loaded image URL is kept so that a tap on the picture can open
 * it in a PhotoViewer. ShowLoading and HideLoading only remove popups from the Rg.Plugins popup
 * stack.
 */
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using FFImageLoading.Transformations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileBasicData : ContentPage
    {
        /// <summary>
        /// Set from the loaded profile on the main thread. Until then it is null, so
        /// ProfilePicTapped does nothing.
        /// </summary>
        String photoUrl;
        /// <summary>
        /// True until LoadProfile has queued its UI update once. After that, later LoadProfile
        /// calls return at once, so tap handlers and labels are not added twice.
        /// </summary>
        public bool IsNewLoading = true;

        /// <summary>
        /// Followers list taken from the last loaded profile. Nothing in this page reads it.
        /// </summary>
        public List<SharedModel.UserFollower> UserFollowers;
        public ProfileBasicData()
        {
            try
            {
                InitializeComponent();
                // Without a targeted user name the page keeps only its XAML layout. No tap
                // handlers are attached and no profile is loaded.
                if (String.IsNullOrEmpty(App.CurrentTargetedUserName))
                    return;

                // Follows the target by its name for the current user id. The boolean result only
                // selects which alert is shown.
                lytFollow.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        if (await UsersOperations.Instance.FollowUser(App.CurrentUserId, App.CurrentTargetedUserName))
                        {
                            await Application.Current.MainPage.DisplayAlert("Done!", "This user has been added to your following list.", "OK");
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");
                        }
                    })
                });


                // Same pattern as follow, calling StalkUser instead.
                lytStalk.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        if (await UsersOperations.Instance.StalkUser(App.CurrentUserId, App.CurrentTargetedUserName))
                        {
                            await Application.Current.MainPage.DisplayAlert("Done!", "You will get notification when this user comes online.", "OK");
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");
                        }
                    })
                });

                lytBanUser.GestureRecognizers.Add(new TapGestureRecognizer
                {
                    Command = new Command(async () =>
                    {
                        // A confirmation dialog comes first. Choosing "No" returns before BanUser
                        // is called, so nothing is sent.
                        if (!await Application.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to block " + App.CurrentTargetedUserName + "?", "Yes", "No"))
                        {
                            return;
                        }

                        // BanUser receives only the target name, not the current user's id.
                        if (await UsersOperations.Instance.BanUser(
                              App.CurrentTargetedUserName))
                        {
                            await Application.Current.MainPage.DisplayAlert("Done!", "This sandy has been bocked", "OK");
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK");
                        }
                    })
                });
                var currentusername = App.CurrentUserName.Trim().ToLower();
                // The ban row is visible only when the current user name matches one of the listed
                // moderator names. For everyone else it is hidden.
                if (currentusername == "moderator1" || App.CurrentUserName == "moderator2" ||
                    App.CurrentUserName == "moderator3" || App.CurrentUserName == "moderator4")
                {
                    lytBanUser.IsVisible = true;
                }
                else
                {
                    lytBanUser.IsVisible = false;
                }

                // The load runs off the UI thread, so the constructor returns before the profile
                // arrives. LoadProfile itself marshals every control change back with
                // BeginInvokeOnMainThread.
                Task.Run(async () =>
                {
                    await LoadProfile();
                });
            }
            catch (Exception e)
            {

            }

        }

        public async Task LoadProfile()
        {
            // Guard against repeat loads; see IsNewLoading.
            if (!IsNewLoading)
                return;
            // The profile is fetched by App.CurrentTargetedUserId, while the constructor's actions
            // use App.CurrentTargetedUserName.
            var apiResult = await UsersOperations.Instance.GetUserProfile(App.CurrentTargetedUserId);
            var result = apiResult;
            // The message tap is attached only after the profile loads, because it copies the id,
            // trimmed name and image from the result into the shared App fields before opening
            // ChatPage.
            Device.BeginInvokeOnMainThread(() => lblSendMsg.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(async () =>
            {
                // Chat opens only if the current user's own profile picture passes
                // App.CheckProfilePic. Otherwise a warning is shown and navigation is skipped.
                if (!App.CheckProfilePic(App.CurrentContentViewModel.ProfilePic))
                {
                    await Application.Current.MainPage.DisplayAlert(
                             "Warning!", "You should update your profile first.", "OK");
                    return;
                }

                App.CurrentTargetedUserId = result.Id;
                App.CurrentTargetedUserName = result.Name.Trim();
                App.CurrentTargetedUserImg = result.ImgUrl;
                await Navigation.PushAsync(new ChatPage());
            })

            }));

            UserFollowers = result.UserFollowers;
            Device.BeginInvokeOnMainThread(() =>
            {
                lblLastActiveValue.Text = result.LastOnlineTime;

                // Each optional row is hidden when its value is missing. Latitude and gender count
                // as missing when null or empty. Mood, age and the contact fields count as missing
                // when they equal the literal "Not Specified".
                if (String.IsNullOrEmpty(result.Latitude))
                {
                    LytCountry.IsVisible = false;
                }
                else
                {
                    // The Latitude string is what appears in the country row.
                    lblCountryValue.Text = result.Latitude;
                }

                if (result.LastMood == "Not Specified")
                {
                    LytLastMood.IsVisible = false;
                }
                else
                {
                    lblLastMoodValue.Text = result.LastMood;
                }

                if (result.Age == "Not Specified")
                {
                    LytAge.IsVisible = false;
                }
                else
                {
                    lblAgeValue.Text = result.Age;
                }

                if (result.Facebook == "Not Specified")
                {
                    LytFacebook.IsVisible = false;
                }
                else
                {
                    lblFacebookValue.Text = result.Facebook;
                }

                if (result.Whatsapp == "Not Specified")
                {
                    LytWhatsapp.IsVisible = false;
                }
                else
                {
                    lblWhatsappValue.Text = result.Whatsapp;
                }

                if (result.Kik == "Not Specified")
                {
                    LytKik.IsVisible = false;
                }
                else
                {
                    lblKikValue.Text = result.Kik;
                }

                if (String.IsNullOrEmpty(result.Gender))
                {
                    LytGender.IsVisible = false;
                }
                else
                {
                    lblGenderValue.Text = result.Gender;
                }

                // The image source and photoUrl come from the same ImgUrl, so the picture shown is
                // the one a tap opens.
                ImgProfilePic.Source = ImageSource.FromUri(new Uri(result.ImgUrl));
                photoUrl = result.ImgUrl;
                lblStalkers.Text = result.NumOfStalkers.ToString();
                lblFollowers.Text = result.NumOfFollowers.ToString();
                // Shared likes replace the XAML children only when at least one exists. With an
                // empty list, whatever lytInterests already held stays.
                if (result.CommonLikes.Any())
                {
                    lytInterests.Children.Clear();
                    foreach (var commonlike in result.CommonLikes)
                    {
                        lytInterests.Children.Add(new Label()
                        {
                            Text = commonlike.Name,

                        });
                    }
                }

                // The about-me label keeps its XAML text when Interests is null or empty.
                if (!String.IsNullOrEmpty(result.Interests))
                {
                    lblAboutmeValue.Text = result.Interests;
                }


            });
            // This runs as soon as the UI work is queued, possibly before the queued block has
            // executed on the main thread.
            IsNewLoading = false;
        }

        void FollowUser()
        {

        }

        /// <summary>
        /// Bound to taps on the profile picture. It opens the full photo modally once LoadProfile
        /// has set photoUrl.
        /// </summary>
        void ProfilePicTapped(object sender, EventArgs args)
        {
            try
            {
                if (String.IsNullOrEmpty(photoUrl))
                {
                    return;
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PushModalAsync(new PhotoViewer(photoUrl));
                });
            }
            catch (Exception e)
            {

            }
        }


        /// <summary>
        /// Despite its name, this closes every popup currently on the stack rather than opening
        /// one. The awaited Task.Run only queues the main-thread work, so the method can return
        /// before the popups are gone.
        /// </summary>
        protected async void ShowLoading()
        {
            try
            {
                await Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAllAsync();
                        }
                    });
                });
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Removes just the top popup, if any, leaving any others below it open.
        /// </summary>
        protected async void HideLoading()
        {
            try
            {
                await Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (PopupNavigation.Instance.PopupStack.Any())
                        {
                            await PopupNavigation.Instance.PopAsync();
                        }
                    });
                });
            }
            catch (Exception e)
            {
            }
        }
    }
}
