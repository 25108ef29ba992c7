/*
 * A comment row whose tap handlers read the bound comment record from BindingContext and act on
 * that comment's sender or on the comment itself. They open the sender's profile or photo, put an
 * @mention reply into the page now showing, or delete the comment after the user confirms. When
 * BindingContext is not a comment, the profile, photo and delete handlers show a warning alert,
 * while the reply handler silently does nothing. Each action runs through
 * Device.BeginInvokeOnMainThread, so alerts and navigation happen on the UI thread.
 */
using Plugin.ImageEdit;
using SharedModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using App5.ViewModelOperations;
using App5.CustomControls;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommentCell : ContentView
    {
        public CommentCell()
        {
            try 
            {
                InitializeComponent();
            }
            catch (Exception)
            {

            }
        }


        private void ViewProfile_Tapped(object sender, EventArgs e)
        {
            sp_GetPostComments_Result comment = BindingContext as sp_GetPostComments_Result;

            if (comment == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(async () =>
            {
                // The name is trimmed before being passed, and SenderId is sent as a string.
                await App.OpenUserProfile(comment.Name.Trim(),comment.SenderId.ToString());
            });
        }

        private void ViewUserPhoto_Tapped(object sender, EventArgs e)
        {
            sp_GetPostComments_Result comment = BindingContext as sp_GetPostComments_Result;

            if (comment == null)
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                });
                return;
            }

            Device.BeginInvokeOnMainThread(() =>
            {
                App.OpenPhotoViewer(comment.ProfilePic, true);
            });
        }

        private void ReplyToComment(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    // CurrentPage is read on the main thread; with no current page there is no
                    // input to put the mention into, so the handler returns.
                    if (PagesInstances.CurrentPage == null)
                        return;

                    sp_GetPostComments_Result comment = BindingContext as sp_GetPostComments_Result;

                    if (comment == null)
                        return;

                    // Spaces are removed and the name is lowercased, so " John Smith " becomes
                    // "@johnsmith ". The trailing space keeps the next typed text apart from the
                    // mention.
                    string nameToMark = "@" + comment.Name.Trim().Replace(" ", "").ToLower() + " ";
                    var pageType = PagesInstances.CurrentPage.GetType();
                    // The types are compared exactly, so only these two page types get the
                    // mention. A subclass of either type, or any other page, does nothing.
                    if (pageType == typeof(PostFeedbackPage))
                    {
                        PostFeedbackPage postPage = (PostFeedbackPage)PagesInstances.CurrentPage;
                        postPage.ReplyToComment(nameToMark, comment.SenderId.ToString());
                    }
                    else if (pageType == typeof(PostPage))
                    {
                        PostPage postPage = (PostPage)PagesInstances.CurrentPage;
                        postPage.ReplyToComment(nameToMark, comment.SenderId.ToString());
                    }

                }
                catch
                {

                }
            });
        }

        private void DeleteComment_Tapped(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () => 
            {
                sp_GetPostComments_Result comment = BindingContext as sp_GetPostComments_Result;

                if (comment == null)
                {
                    await App.Current.MainPage.DisplayAlert("Warning!", "An error occured, please try again later", "OK");
                    return;
                }

                // The two-button alert returns true only for "Yes", so the API call is made only
                // after confirmation.
                if (await App.Current.MainPage.DisplayAlert("Sure?", "Are you sure you want to delete " + comment.Name + "'s comment?", "Yes", "No"))
                {
                    var result = await LanberaApiClient.Instance.GetRequest<bool>($"Posts/DeleteComments?commentId={comment.Id}&type=1", false);
                    // Only a true response shows the success alert. A false response ends with no
                    // message.
                    if (result)
                    {
                        await App.Current.MainPage.DisplayAlert("Done!", "Comment deleted successfully", "OK");
                    }
                }
            });


        }
    }
}
