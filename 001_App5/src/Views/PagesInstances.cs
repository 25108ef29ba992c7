/*
 * Static holder for page and popup instances shared across the views. InitInstances creates nine
 * of them at once, and calling it again replaces each with a new instance. PostsPage,
 * CurrentRecentPosts, CurrentMainPage, CurrentPage and the two flags are not set here, so they
 * keep their defaults (null or false) until assigned.
 */
using App5.Views.Popups;
using Xamarin.Forms;

namespace App5.Views
{
    public static class PagesInstances
    {
        public static bool IsShowingPic = false;
        public static VideoViewer VideoViewer;
        public static PhotoChecker PhotoChecker;
        public static PhotoViewer PhotoViewer;
        public static PostFeedbackPage FeedbackViewer;
        public static PostOptionsPopup postOptionsPopup;
        public static PostsControl PostsPage;
        public static RecentPosts CurrentRecentPosts;
        public static PagesV2.MainTabbedPage CurrentMainPage;
        public static ContentPage CurrentPage;
        public static MoodsPage MoodsPopup;
        public static InterestsPopup TopicsPopup;
        public static YoutubePopup VideoPopup;
        public static FirebaseAuthPopup FirebaseAuthPopup;
        public static bool CurrentPageIsChat;


        public static void InitInstances()
        {
            FirebaseAuthPopup = new FirebaseAuthPopup();
            PhotoViewer = new PhotoViewer();
            PhotoChecker = new PhotoChecker();
            VideoViewer = new VideoViewer();
            FeedbackViewer = new PostFeedbackPage();
            postOptionsPopup = new PostOptionsPopup();
            MoodsPopup = new MoodsPage();
            TopicsPopup = new InterestsPopup();
            VideoPopup = new YoutubePopup();
        }
    }
}
