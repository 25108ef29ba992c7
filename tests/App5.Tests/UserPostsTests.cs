using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using App5.ViewModelOperations;
using App5.Views;
using App5.Views.Users;
using Xamarin.Forms;
using Xunit;

namespace App5.Tests
{
    public class UserPostsTests
    {
        /// <summary>Off the main thread, whose loop is not pumped while a test waits.</summary>
        static string Post(string userId, string text) =>
            Task.Run(() => PostsOperations.Instance.SubmitPost(new Dictionary<string, object> { { "UserId", userId }, { "Content", "&" + text } })).Result;

        [Fact]
        public void TheUserPostsRouteShowsTheOtherUsersPostsAndSendsALike()
        {
            var other = Session.NewName();
            new Session().RegisterVerified(other);
            var otherId = App.CurrentUserId;
            Assert.Equal("1", Post(otherId, "first post of " + other));

            var session = new Session();
            session.RegisterVerified(Session.NewName());
            Post(App.CurrentUserId, "a post of mine");
            // The server takes one post a minute from a user.
            while (Post(otherId, "second post of " + other) == "2")
                Thread.Sleep(1000);

            App.OpenUserProfile(other, otherId);
            session.Run("show");
            // The host can't tap the unnamed counter layout that holds the profile's posts gesture.
            typeof(UserProfile).GetMethod("OpenPosts_Tapped", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Shell.Current.CurrentPage, new object[] { null, EventArgs.Empty });
            var screen = session.Run("show");
            Assert.IsType<UserPostsControl>(Shell.Current.CurrentPage);
            Assert.Contains("first post of " + other, screen);
            Assert.Contains("second post of " + other, screen);
            Assert.DoesNotContain("a post of mine", screen);

            session.Run("tap ImgLike");
            Assert.Contains("\"Likes\":1", TestServer.Get("Posts/GetRecentPosts?pageNo=0&userName=&topicOrMoodId=&userId=" + otherId));
        }
    }
}
