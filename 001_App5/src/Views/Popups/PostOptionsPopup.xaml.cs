/*
 * Shows a dimmed popup of actions on one post: view the poster's profile, message them, delete,
 * report or flag it as not a selfie, and, for admins, mark it fake or remove it from Top. The
 * constructor sizes the panel and sends taps from the option rows through one shared recognizer to
 * OnTapped, which picks an action by the tapped element's ClassId. ReInitiateContent must have
 * been called before any action, since every handler reads the post stored in _recentMoodVM. Each
 * action runs on the main thread, calls the server where needed, shows the result in an alert and
 * then pops the top popup through ClosePage.
 */
using App5.ViewModelOperations;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using SharedModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PostOptionsPopup : PopupPage
    {       
        /// <summary>
        /// The post the actions work on; it is set only by ReInitiateContent and stays null until
        /// then.
        /// </summary>
        private PostFinalEntity _recentMoodVM;
        public PostOptionsPopup()
        {
            try
            {
                InitializeComponent();
                // An alpha of 0.7 dims the page beneath the popup.
                BackgroundColor = Color.FromRgba(0, 0, 0, 0.7);

                // The panel is 100 units narrower than the stored screen width, so 720 gives 620;
                // .Value throws if no width was stored, and the catch below then leaves the rows
                // without the tap recognizer.
                LayoutContainer.WidthRequest = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 100;

                // One recognizer is shared by every row, and the handler tells the rows apart by
                // the sender's ClassId, so each row's ClassId must match a case in OnTapped.
                TapGestureRecognizer gesture = new TapGestureRecognizer();
                gesture.Tapped += (s, e) =>
                {
                    OnTapped((s as Element).ClassId);
                };
                LytProfile.GestureRecognizers.Add(gesture);                
                LytSendMsg.GestureRecognizers.Add(gesture);                
                LytDelete.GestureRecognizers.Add(gesture);
                LytNotSelfie.GestureRecognizers.Add(gesture);
                LytReport.GestureRecognizers.Add(gesture);
            }
            catch (Exception ex)
            {               
            }
        }

        /// <summary>
        /// Builds a PostFinalEntity from the list item; new Guid throws a FormatException if
        /// post.Id is not a GUID string.
        /// </summary>
        public PostOptionsPopup(RecentMoodVM post) : this()
        {
            ReInitiateContent(new PostFinalEntity { PostID = new Guid(post.Id), UserId = post.UserId, Name = post.Name });
        }

        public void ReInitiateContent(PostFinalEntity recentMoodVM)
        {
            try
            {
                _recentMoodVM = recentMoodVM;
                // The current name is lower-cased and trimmed so the ownership check below ignores
                // case and surrounding spaces.
                string myName = App.CurrentUserName.ToLower().Trim();
                // Delete is offered to listed admins or to the post's own author; for example, a
                // current user named ' Sam ' matches a post name of 'SAM '.
                LytDelete.IsVisible = (App.AdminUserNames.Contains(myName) || (recentMoodVM.Name.Trim().ToLower() == myName));
                // The Fake and Not-Top options appear only when AppHelper.IsAdmin returns true.
                LytFake.IsVisible = LytNotTop.IsVisible = AppHelper.IsAdmin();
            }
            catch (Exception ex)
            {
                // Any exception in the check, such as a null name, leaves Delete hidden.
                LytDelete.IsVisible = false;
            }
        }

        /// <summary>
        /// Maps a ClassId to its action, and unknown ids do nothing; 'LytHide' reaches DeletePost
        /// with 'hide', which only asks for confirmation and then closes.
        /// </summary>
        private void OnTapped(string param)
        {
            switch (param)
            {
                case "LytProfile":
                    ViewProfile();
                    break;
                case "LytSendMsg":
                    SendMessage();
                    break;
                case "LytDelete":
                    DeletePost("delete");
                    break;
                case "LytHide":
                    DeletePost("hide");
                    break;
                case "LytReport":
                    ReportPost();
                    break;
                case "LytNotSelfie":
                    MarkAsNotSelfie();
                    break;
            }
        }

        /// <summary>
        /// actionType goes into the confirmation text and picks the server call; only 'delete'
        /// contacts the server, and 'hide' or 'report' just confirm and close.
        /// </summary>
        private void DeletePost(string actionType)
        {            
            try
            {
                Task.Run(async () =>
                {
                    // DisplayAlert has to run on the UI thread, so the background task posts all
                    // of its work straight back to the main thread.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        if (await DisplayAlert("Sure?", "Are you sure you want to "+ actionType + " "+ _recentMoodVM.Name + "'s post?" , "Yes", "No"))
                        {
                            switch (actionType)
                            {
                                case "delete":
                                    // The post is deleted by its GUID in string form; a false
                                    // result shows the generic error alert.
                                    if(await PostsOperations.Instance.DeletePost(_recentMoodVM.PostID.ToString()))
                                    {
                                        await DisplayAlert("Done!", "Post has been deleted.", "Ok");
                                    }
                                    else
                                    {
                                        await DisplayAlert("Error!", "An error occurred, please try again later.", "Ok");
                                    }
                                    break;
                                case "hide":
                                    break;
                                case "report":
                                    break;

                            }                        
                        }
                        // This runs whether the user answered Yes or No, so the popup closes in
                        // both cases.
                        await ClosePage();
                    });
                });                
            }
            catch (Exception ex)
            {                
            }
        }

        private void ReportPost()
        {
            try
            {
                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // resultCode stays empty if the user answers No, so no result alert is
                        // shown.
                        string resultCode = "";
                        if (await DisplayAlert("Sure?", "Are you sure you want to report " + _recentMoodVM.Name + "'s post?", "Yes", "No"))
                        {
                            // The PhoneID is sent with the post id; code '1' means reported, '2'
                            // means already reported from this phone and '0' means failure, while
                            // any other code shows no alert.
                            resultCode = await PostsOperations.Instance.ReportPost(_recentMoodVM.PostID.ToString(), App.CurrentAndroidOptions.PhoneID);

                            if (resultCode == "1")
                            {
                                await DisplayAlert("Done!", "Post has been reported.", "Ok");
                            }
                            else if (resultCode == "2")
                            {
                                await DisplayAlert("Warning!", "You have reported this post using this phone before.", "Ok");
                            }
                            else if (resultCode == "0")
                            {
                                await DisplayAlert("Error!", "An error occurred, please try again later.", "Ok");
                            }                            
                        }
                        await ClosePage();
                    });
                });
            }
            catch (Exception ex)
            {
            }
        }

        private void MarkAsNotSelfie()
        {
            try
            {
                Task.Run(() =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // There is no confirmation step, so the server is called as soon as the
                        // row is tapped.
                        string resultCode = await PostsOperations.Instance.NotASelfie(_recentMoodVM.PostID.ToString());
                        // Only '1' and '0' produce an alert; any other code closes the popup
                        // silently.
                        if (resultCode == "1")
                        {
                            await DisplayAlert("Done!", "Post has been updated.", "Ok");
                        }
                        else if (resultCode == "0")
                        {
                            await DisplayAlert("Error!", "An error occurred, please try again later.", "Ok");
                        }
                        await ClosePage();
                    });
                });
            }
            catch (Exception ex)
            {                
            }
        }

        private void ViewProfile()
        {
            try
            {
                // Navigation is awaited before the popup is popped, so the close happens after the
                // profile has opened.
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.OpenUserProfile(_recentMoodVM.Name.Trim(), _recentMoodVM.UserId);
                    await ClosePage();
                });
            }
            catch
            {
            }
        }

        private void SendMessage()
        {
            try
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // The name is trimmed here as well, matching how the profile and delete checks
                    // compare names.
                    await App.OpenChatPage(_recentMoodVM.UserId, _recentMoodVM.Name.Trim(), true);
                    await ClosePage();
                });

            }
            catch
            {
            }
        }

        /// <summary>
        /// Pops whichever popup is on top of the shared stack. It does nothing when the stack is
        /// empty, and exceptions from PopAsync are ignored.
        /// </summary>
        public async Task ClosePage()
        {
            try
            {
                if (PopupNavigation.Instance.PopupStack.Any())
                {
                    await PopupNavigation.Instance.PopAsync();
                }
            }
            catch { }
        }

        /// <summary>
        /// After confirmation, marks the post as fake with a GET request that carries the PostID in
        /// the query string; only '1' counts as success, and any other result shows the error
        /// alert.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayAlert("Sure?", "Are you sure you want to Mark " + _recentMoodVM.Name + "'s post as Fake?", "Yes", "No"))
                {

                    string resultCode = await LanberaApiClient.Instance.GetRequest<string>(string.Format("Posts/MarkPostAsFake?postId={0}", _recentMoodVM.PostID));
                    if (resultCode == "1")
                    {
                        await DisplayAlert("Done!", "Post has been marked as fake.", "Ok");
                    }
                    else
                    {
                        await DisplayAlert("Error!", "An error occurred, please try again later.", "Ok");
                    }
                }
                await ClosePage();
            });
        }

        /// <summary>
        /// Follows the same flow as the fake handler, but asks the server to take the post off Top.
        /// </summary>
        private void RemoveFromTop_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await DisplayAlert("Sure?", "Are you sure you want to remove " + _recentMoodVM.Name + "'s post from Top?", "Yes", "No"))
                {

                    string resultCode = await LanberaApiClient.Instance.GetRequest<string>(string.Format("Posts/RemovePostFromTop?postId={0}", _recentMoodVM.PostID));
                    if (resultCode == "1")
                    {
                        await DisplayAlert("Done!", "Post has been removed from Top.", "Ok");
                    }
                    else
                    {
                        await DisplayAlert("Error!", "An error occurred, please try again later.", "Ok");
                    }
                }
                // The popup closes after a Yes or a No, as in the other actions.
                await ClosePage();
            });
        }
    }
}
