/*
 * Checks that an anonymous account stays tied to its device. One test signs up anonymously, clears
 * the saved user data and signs up again on the same device. It expects that earlier id to be
 * offered on DeviceUsers and picked back. The other test gives an anonymous account an email, a
 * verification code, a name and a password, then logs in with them from a fresh session. Each step
 * reads the page left by the step before, through Forms.Current.MainPage and the static App
 * properties.
 */
using App5.Views;
using Xunit;
using Forms = Xamarin.Forms.Application;

namespace App5.Tests
{
    public class DeviceAccountTests
    {
        [Fact]
        public void APhoneCreatesAnAnonymousAccountAndLogsInWithItAgain()
        {
            var session = new Session();
            session.Run("tap Create Anonymous Account", "tap cBox", "tap btnAgree");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            var id = App.CurrentUserId;
            Assert.False(string.IsNullOrEmpty(id));

            App.ClearUserSavedData();
            // newDevice: false keeps the same device after local user data is cleared, so the
            // second sign-up shows a screen holding the first id instead of opening VerifyPage.
            session = new Session(newDevice: false);
            Assert.Contains(id, session.Run("tap Create Anonymous Account", "tap cBox", "tap btnAgree"));
            Assert.IsType<DeviceUsers>(Forms.Current.MainPage);

            // Picking row 0 of LvDeviceUsers must sign in as the earlier account again.
            session.Run("pick LvDeviceUsers 0");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            Assert.Equal(id, App.CurrentUserId);
        }
    
        [Fact]
        public void AnAnonymousAccountTakesANameAndPasswordToLogInElsewhere()
        {
            var name = Session.NewName();
            var email = name + "@example.com";
            var session = new Session();
            Assert.Contains("Enter a valid email", session.Run("tap Create Anonymous Account", "tap cBox", "tap btnAgree"));
            var id = App.CurrentUserId;
            session.Run("type txtEmail " + email, "tap BtnRefresh");
            // The code sent for this email is read from the test server's endpoint, with its JSON
            // quotes trimmed, and typed back in.
            session.Run("type TxtCode " + TestServer.Get("test/LastVerificationCode?email=" + email).Trim('"'), "tap BtnRefresh");
            Assert.IsType<AppShell>(Forms.Current.MainPage);

            Xamarin.Forms.Shell.Current.GoToAsync("UpdateLoginData");
            session.Run("type txtUsername " + name, "type txtPassword secret1", "type txtPasswordConfirm secret1", "tap btnLogin");
            Assert.Equal(name, App.CurrentUserName);

            // A new device, with nothing saved, must reach the same account id by name and
            // password alone.
            new Session().LogIn(name, "secret1");
            Assert.IsType<AppShell>(Forms.Current.MainPage);
            Assert.Equal(id, App.CurrentUserId);
        }
    }
}
