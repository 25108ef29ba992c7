using App5.Views;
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

            new Session().LogIn(name, "secret1");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            Assert.Equal(id, App.CurrentUserId);
            Assert.Equal(id, App.CurrentDb.GetAndroidOptions().UserId);
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            var name = Session.NewName();
            new Session().Register(name, "secret1", name + "@example.com");

            var screen = new Session().LogIn(name, "wrong");
            Assert.Contains("You entered wrong credentials.", screen);
            Assert.IsType<LoginPage>(Forms.Current.MainPage);
        }
    }
}
