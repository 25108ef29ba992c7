/*
 * Checks sign-in against the test server: logging in from a new device, refused and deactivated
 * logins, and the page a stored account starts on. Register without the code step stops on
 * VerifyPage, and a new Session acts as a new device unless told otherwise. The third test
 * verifies the account, restarts on the same data folder, then bans the user on the server and
 * restarts again.
 */
using App5.Views;
using App5.Views.Popups;
using Xunit;
using Forms = Xamarin.Forms.Application;

namespace App5.Tests
{
    public class SignInTests
    {
        [Fact]
        public void ARegisteredUserLogsInOnAnotherDevice()
        {
            var name = Session.NewName();
            new Session().Register(name, "secret1", name + "@example.com");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            Assert.Equal(name, App.CurrentUserName);
            var id = App.CurrentUserId;

            // A new Session means a new data folder, so the same id must come from the server and
            // then be stored locally.
            new Session().LogIn(name, "secret1");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            Assert.Equal(id, App.CurrentUserId);
            Assert.Equal(id, App.CurrentDb.GetAndroidOptions().UserId);
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndOffersADeactivatedAccountReactivation()
        {
            var name = Session.NewName();
            new Session().Register(name, "secret1", name + "@example.com");
            var id = App.CurrentUserId;

            var session = new Session();
            Assert.Contains("You entered wrong credentials.", session.LogIn(name, "wrong"));
            Assert.IsType<LoginPage>(Forms.Current.MainPage);

            // Deactivates the account directly on the server before the next login attempt.
            TestServer.Get("users/DeactivateUser?userId=" + id);
            // "tap Ok" dismisses the wrong-credentials alert, and the right password is typed in
            // its place.
            session.Run("tap Ok", "type txtPassword secret1", "tap btnLogin");
            Assert.Contains("Do you want to reactivate it?", session.PassCaptcha());
            // Answering No must leave no loading indicator behind, so the login can be tried
            // again.
            Assert.DoesNotContain("#indLoading", session.Run("tap No"));
            session.Run("tap btnLogin");
            Assert.Contains("Do you want to reactivate it?", session.PassCaptcha());
            session.Run("tap Yes");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            Assert.Equal(id, App.CurrentUserId);
        }
    
        [Fact]
        public void VerifyPageRoutesByTheAccountsState()
        {
            var name = Session.NewName();
            var email = name + "@example.com";
            var session = new Session();
            var screen = session.Register(name, "secret1", email);
            Assert.Contains("FirebaseAuthPopup", screen);
            Assert.Contains("Enter confirmation code", screen);

            session.Run("type TxtCode " + TestServer.Get("test/LastVerificationCode?email=" + email).Trim('"'), "tap BtnRefresh");
            Assert.IsType<AppShell>(Forms.Current.MainPage);
            // The same data folder as before, so the verified user starts again on the shell.
            new Session(newDevice: false);
            Assert.IsType<AppShell>(Forms.Current.MainPage);

            TestServer.Get("users/BanUser?userName=" + name);
            // After the server ban the next start shows the blocked popup and stores the banned
            // flag.
            Assert.Contains("AccountBlockedPopup", new Session(newDevice: false).Screen);
            Assert.True(App.CurrentDeviceOptions.IsBanned);
        }
    }
}
