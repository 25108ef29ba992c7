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
            session = new Session(newDevice: false);
            Assert.Contains(id, session.Run("tap Create Anonymous Account", "tap cBox", "tap btnAgree"));
            Assert.IsType<DeviceUsers>(Forms.Current.MainPage);

            session.Run("pick LvDeviceUsers 0");
            Assert.IsType<VerifyPage>(Forms.Current.MainPage);
            Assert.Equal(id, App.CurrentUserId);
        }
    }
}
