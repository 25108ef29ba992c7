/*
 * Checks where a verified user lands and the shell's navigation. The first test registers and
 * verifies a user, waits for the shell's images to load, then starts again on the same data folder
 * and switches tabs. The second opens another user's profile by route, and the third checks that
 * logging out clears the stored user.
 */
using System.Text.RegularExpressions;
using App5.Views;
using Xunit;
using Forms = Xamarin.Forms.Application;

namespace App5.Tests
{
    public class ShellTests
    {
        [Fact]
        public void AVerifiedUserLandsOnTheShellAndSwitchesTabs()
        {
            var first = new Session();
            first.RegisterVerified(Session.NewName());
            // Images come over the network, so the test waits for ImgInactive to finish loading
            // before reading the screen.
            var screen = first.WaitFor("#ImgInactive \\[loaded");
            Assert.IsType<AppShell>(Forms.Current.MainPage);
            Assert.Contains("SvgCachedImage #ImgMenu [loaded 24x24]", screen);
            // No image may have failed unless its source starts with http, so every local image
            // loaded.
            Assert.DoesNotMatch("\\[failed\\] \"(?!http)", screen);
            Assert.Contains("tab #TapHome [x] \"Home\"", screen);
            Assert.Contains("PostsControl", screen);

            // Keeping the data folder means the stored, verified user starts straight on the
            // shell.
            var session = new Session(newDevice: false);
            Assert.Contains("NewSearchUsers", session.Run("tap Search"));
            Assert.Contains("RecentConvos", session.Run("tap Messages"));
        }

        [Fact]
        public void ARouteOpensThePageOfItsUser()
        {
            var other = Session.NewName();
            new Session().RegisterVerified(other);
            var otherId = App.CurrentUserId;

            var session = new Session();
            session.RegisterVerified(Session.NewName());
            // The call isn't awaited; "show" and WaitFor give the profile time to load its name.
            App.OpenUserProfile(other, otherId);
            var screen = session.Run("show");
            Assert.Contains("UserProfile", screen);
            Assert.Matches("Label #LblName \"" + other, session.WaitFor("Label #LblName \"" + other));
        }

        [Fact]
        public void LogoutClearsTheStoredUserAndShowsRegisterOptions()
        {
            var session = new Session();
            session.RegisterVerified(Session.NewName());

            var screen = session.Run("tap Logout");
            Assert.IsType<RegisterOptions>(Forms.Current.MainPage);
            Assert.Contains("Button \"SIGN UP\"", screen);
            // Passes when the stored options are missing or their UserId is null or empty.
            Assert.True(string.IsNullOrEmpty(App.CurrentDb.GetAndroidOptions()?.UserId));
        }
    }
}
