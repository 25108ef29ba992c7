/*
 * Checks the posts feed of a registered, verified user. Posts are seeded on the test server with
 * TestServer.NewUser before the session starts, then the CollectionView LvPosts on
 * PagesInstances.PostsPage is read. Feed copies the view's current ItemsSource into a new list on
 * every read, so it shows the latest load. The tests cover the rate-us popup, paging, special
 * rows, mood posts and filtering by topic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App5.Views;
using SharedModel;
using Xamarin.Forms;
using Xunit;

namespace App5.Tests
{
    public class FeedTests
    {
        /// <summary>
        /// Mood id given to seeded posts; such a post is expected to carry #happy and
        /// smiley_happy.png.
        /// </summary>
        const string Happy = "21849D1C-6CFC-4C57-AB68-B9BB22291900";

        static List<PostFinalEntity> Feed => ((IEnumerable<PostFinalEntity>)PagesInstances.PostsPage.FindByName<CollectionView>("LvPosts").ItemsSource).ToList();

        [Fact]
        public void TheAppStartsWithRateUsTwoDaysAfterJoiningAndSendsFeedback()
        {
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            // Moving the join date two days back and saving UserLocalInfo makes the next session
            // on this device open with RateUsPopup.
            App.CurrentAndroidOptions.JoinDate = DateTime.Now.AddDays(-2);
            App.CurrentDb.SaveChanges(LocalDB.LocalDBTables.UserLocalInfo);

            session = new Session(newDevice: false);
            Assert.Contains("RateUsPopup", session.Screen);
            // Fails if any item marked [failed] has quoted text that doesn't start with http.
            Assert.DoesNotMatch("\\[failed\\] \"(?!http)", session.Screen);
            var screen = session.Run("tap Img2", "tap BtnSend", "type TxtFeedback too slow");
            Assert.Contains("Would you mind telling us why?", screen);
            // The newest popup on the Rg.Plugins stack is taken as the rate-us one. Its
            // ButtonTapped handler is called with a "YesFeedback" parameter, which must set Rated
            // and close the popup.
            var popup = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Last();
            session.Call(popup, "ButtonTapped", null, new TappedEventArgs("YesFeedback"));
            Assert.True(App.CurrentAndroidOptions.Rated);
            Assert.DoesNotContain("RateUsPopup", session.Run("wait 1"));
        }

        [Fact]
        public void LoadMoreKeepsOneGreetingAndOneAdRow()
        {
            // Eleven extra posts make sure the feed holds more than ten ordinary posts once a
            // further page is loaded.
            for (int i = 0; i < 11; i++)
                TestServer.NewUser("post " + i);
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            // Raising the threshold event loads more, as scrolling to the end would; the wait lets
            // it finish.
            PagesInstances.PostsPage.FindByName<CollectionView>("LvPosts").SendRemainingItemsThresholdReached();
            session.Run("wait 1");
            // Ordinary posts are those that are not ads, greeting or rules-warning rows; after
            // paging there must still be just one ad and one greeting.
            Assert.True(Feed.Count(p => !p.IsAds && !p.IsNewYear && !p.IsGoodMorning && !p.IsFeedRulesWarning) > 10);
            Assert.Single(Feed, p => p.IsAds);
            Assert.Single(Feed, p => p.IsNewYear || p.IsGoodMorning);
        }

        [Fact]
        public void ATagShowsOnlyItsTopicAndAMoodPostShowsItsMood()
        {
            // Splits the interests JSON on quotes and takes the token two after the first "ID":
            // "ID":"abc" splits into ID, :, abc, giving abc.
            var music = TestServer.Get("Interests/GetInterests").Split('"').SkipWhile(t => t != "ID").ElementAt(2);
            TestServer.NewUser("about music", topicId: music);
            TestServer.NewUser("feeling it", moodId: Happy);
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            var mood = Feed.First(p => p.PostText == "feeling it");
            Assert.Equal("#happy", mood.Hushtag);
            Assert.Equal("smiley_happy.png", mood.MoodIcon);

            PagesInstances.PostsPage.ReloadPosts(PostType.InterestPost, music);
            session.Run("wait 1");
            // Rows with an empty PostID are skipped; every other row must have the chosen interest
            // id, with case ignored.
            var posts = Feed.Where(p => p.PostID != Guid.Empty).ToList();
            Assert.Contains(posts, p => p.PostText == "about music");
            Assert.All(posts, p => Assert.Equal(music, p.InterestId, ignoreCase: true));
        }
    }
}
