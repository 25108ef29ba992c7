/*
 * Seeds users and their interests or ASL entries on the test server over REST, then checks what
 * the app's search pages show for them. The first test gives the signed-in user and one other user
 * the same interest. It gives that user and a third ASL entries of age 25, Male, in two countries,
 * so the interest search must list the first and the age filter both. The second test raises one
 * user's points so it reaches the top users page, then checks its labels, its default photo and
 * opening its profile.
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
    public class SearchTests
    {
        [Fact]
        public void AslAndInterestsSearchesListTheMatchingUsersByName()
        {
            // Takes the first ID from the interests JSON by splitting on quotes. For
            // {"ID":"abc",...} the tokens run "{", "ID", ":", "abc", and after skipping to "ID",
            // ElementAt(2) is "abc".
            var music = new[] { new { ID = TestServer.Get("Interests/GetInterests").Split('"').SkipWhile(t => t != "ID").ElementAt(2) } };
            var other = TestServer.NewUser();
            var otherId = TestServer.IdOf(other);
            TestServer.Post("hmu/AddUserHmu", new { UserId = otherId, TypeId = 0, Asl_Age = 25, Asl_Sex = true, Asl_SexText = "Male", Asl_Location = "Egypt" });
            TestServer.Post("UserProfile/UpdateProfile", new { Id = otherId, CommonLikes = music });
            var third = TestServer.NewUser();
            TestServer.Post("hmu/AddUserHmu", new { UserId = TestServer.IdOf(third), TypeId = 0, Asl_Age = 25, Asl_Sex = true, Asl_SexText = "Male", Asl_Location = "Kenya" });
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            // The signed-in user gets age 30, so the age-25 filter below matches only the two
            // seeded users.
            TestServer.Post("hmu/AddUserHmu", new { UserId = App.CurrentUserId, TypeId = 0, Asl_Age = 30 });
            TestServer.Post("UserProfile/UpdateProfile", new { Id = App.CurrentUserId, CommonLikes = music });

            // GoToAsync isn't awaited; the "wait 2" that follows lets the navigation and the
            // search load finish.
            Shell.Current.GoToAsync("InterestsSearch");
            Assert.Contains("Label \"" + other, session.Run("wait 2"));
            // The rows are read from the CollectionView's items source, to check the matched
            // interest as well as the shown name.
            var rows = ((IEnumerable<sp_SearchUsersDetails_Result>)Shell.Current.CurrentPage.FindByName<CollectionView>("cVUsers").ItemsSource).ToList();
            Assert.Contains(rows, r => r.Name == other && r.UserIterests == "Music");

            var page = Shell.Current.CurrentPage;
            page.FindByName<Entry>("TxtAge").Text = "25";
            session.Run("tap LblCountry", "pick CvCountries 0");
            // The search button's handler is called by reflection, with a null sender.
            session.Call(page, "Button_Clicked", null, EventArgs.Empty);
            var screen = session.Run("wait 1");
            Assert.Contains("Label \"" + other, screen);
            Assert.Contains("25 / Male / Egypt", screen);
            Assert.Contains("Label \"" + third, screen);
            Assert.Contains("25 / Male / Kenya", screen);

            // A second visit starts its list from the top again, not from the first visit's last row.
            Shell.Current.GoToAsync("InterestsSearch");
            Assert.Contains("Label \"" + other, session.Run("wait 2"));
        }

        [Fact]
        public void TopUsersShowAgeGenderAndCountry()
        {
            // Passing text makes NewUser also submit a post for this user.
            var other = TestServer.NewUser("a post to earn points");
            TestServer.Post("UserProfile/UpdateProfile", new { Id = TestServer.IdOf(other), Age = "27", Gender = "Female", Latitude = "Kenya" });
            // The page holds the 20 users with the most points of all the tests' users.
            TestServer.Get("users/AddPointsToUser?userid=" + TestServer.IdOf(other) + "&amount=1000");
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            Shell.Current.GoToAsync("TopUsers");
            var screen = session.Run("wait 1");
            Assert.Contains("\"" + other, screen);
            Assert.Contains("\"Kenya\"", screen);
            Assert.Contains("\"Female\"", screen);
            // A user without a photo shows the default picture.
            Assert.Matches("PhotoViewer\n.*Images/default.png", session.Run("tap ViewUserPhoto " + session.ItemOf(other)));
            session.Run("back");
            // Tapping the user's name must open a profile whose LblName begins with that name.
            Assert.Matches("Label #LblName \"" + other, session.Run("tap " + other));
        }
    }
}
