/*
 * Drives the host's touch commands through the social app's pages. The tests write a post with a
 * photo, use the feed's tabs and refresh, and open and close a post's options popup. They also hug
 * another user's post and follow the notification, and send pushes. Some posts are submitted
 * straight to the test server while the app is open. ItemOf turns a post's text into the list item
 * index that the touch commands take.
 */
using System.IO;
using SkiaSharp;
using Xunit;

namespace App5.Tests
{
    /// <summary>The host's touches reach what a user touches on the social app's pages.</summary>
    public class TouchTests
    {
        [Fact]
        public void ANewPostIsWrittenThroughTheFeedsButtonItsPhotoIconAndTitleViewAndItsPhotoLoads()
        {
            // A 40x30 PNG in a new temp folder, handed to the picker by path below.
            var photo = Path.Combine(Directory.CreateTempSubdirectory().FullName, "photo.png");
            using (var bitmap = new SKBitmap(40, 30))
            using (var file = File.Create(photo))
                bitmap.Encode(file, SKEncodedImageFormat.Png, 100);
            var session = new Session();
            Assert.Contains("Image [loaded 1x1] \"edit.png\"", session.RegisterVerified(Session.NewName()));

            // Opens the editor from the feed's edit icon, accepts the notice, picks the photo icon
            // and answers the picker with the file's path.
            session.Run("tap edit.png", "tap I Understand", "tap newpost_pic.png", "tap OK", "type file " + photo);
            // Only that the preview loaded is checked; its size may be any.
            Assert.Matches(@"ImgPreview \[loaded \d+x\d+\]", session.Run("tap OK"));
            session.Run("type txtMsg my first photo", "tap Publish", "wait 1");
            Assert.Matches(@"PostPhoto \[loaded \d+x\d+\]", session.Run("show"));
        }

        [Fact]
        public void TheFeedsHeaderTabsPullToRefreshAPostsOptionsPopupAndItsAuthorAnswerTouches()
        {
            var name = Session.NewName();
            var session = new Session();
            session.RegisterVerified(name);
            // A newly registered user follows nobody, so the Following tab is empty.
            Assert.Contains("There is no data to show right now", session.Run("tap Following"));
            session.Run("tap All");
            // Submitted on the server while the feed is showing, so it appears only after the pull
            // to refresh.
            TestServer.Post("Posts/SubmitPost", new { UserId = App.CurrentUserId, Content = "fresh news" });
            Assert.DoesNotContain("fresh news", session.Run("show"));
            Assert.Contains("fresh news", session.Run("scroll LvPosts up"));

            var post = session.ItemOf("fresh news");
            // The popup opens from both the swipe icon and ViewSettings, and closes on back and on
            // a tap on its background.
            Assert.Contains("PostOptionsPopup", session.Run("tap swipeleft.png " + post));
            Assert.DoesNotContain("PostOptionsPopup", session.Run("back"));
            Assert.Contains("PostOptionsPopup", session.Run("tap ViewSettings " + post));
            Assert.DoesNotContain("PostOptionsPopup", session.Run("tap background"));
            Assert.Contains("UserProfile", session.Run("tap " + name));
        }

        [Fact]
        public void AHugShowsAsANotificationWhoseTapOpensThePostsFeedback()
        {
            var author = Session.NewName();
            new Session().RegisterVerified(author);
            TestServer.Post("Posts/SubmitPost", new { UserId = App.CurrentUserId, Content = "hug me " + author });
            var fan = Session.NewName();
            var session = new Session();
            session.RegisterVerified(fan);
            session.Run("tap ImgHug " + session.ItemOf("hug me " + author));

            // The author logs in again on a new device, where the hug must appear among the
            // notifications.
            session = new Session();
            session.LogIn(author, "secret1");
            Assert.Contains(fan + " hugged your post", session.Run("tap Notifications"));
            // "tap 0" taps the first notification, the hug.
            Assert.Contains("PostFeedbackPage", session.Run("tap 0"));
            Assert.Contains("Label #ViewProfile \"" + fan, session.Run("tap Hugs"));
        }

        [Fact]
        public void PushesReachTheAppsMessagingService()
        {
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            // Each push is three '|'-separated fields; pushes differing in their third field show
            // a new-message animation, the feedback circle, or a shown notification.
            Assert.Contains("AnimationView #AnimNewMsg", session.Run("push New Message|hi|someone"));
            Assert.Contains("FrameFeedbackCircle", session.Run("push Liked|someone liked your post|Feedback"));
            Assert.Contains("[Some news for you] \"Hello there\"", session.Run("push Hello there|Some news for you|news"));
        }
    }
}
