/*
 * Checks the first page the app shows, from what is stored on the device. A new device starts on
 * RegisterOptions with one options row that has a phone id and no user. A device with a stored
 * user starts on VerifyPage with that user's name loaded.
 */
using System;
using App5.LocalDB;
using App5.Views;
using SharedModel;
using Xunit;

namespace App5.Tests
{
    public class StartTests
    {
        [Fact]
        public void ANewDeviceStartsOnRegisterOptionsAndKeepsItsOptions()
        {
            TestServer.NewDevice();
            var screen = new AndroidHost.Host().Start("002_App5Droid");

            Assert.Contains("RegisterOptions", screen);
            Assert.Contains("Button \"SIGN UP\"", screen);
            // The app's own images (no URL) are its drawables, found whatever the case of their names.
            Assert.Contains("Image #Logo [loaded 1x1] \"LogoWithTitleSmaller\"", screen);
            Assert.DoesNotMatch("\\[failed\\] \"(?!http)", screen);
            var stored = new LanberaDatabase().GetAndroidOptions();
            // The stored options row is expected with ID 1, the same ID the second test writes.
            Assert.Equal(1, stored.ID);
            Assert.False(string.IsNullOrEmpty(stored.PhoneID));
            Assert.True(string.IsNullOrEmpty(stored.UserId));
        }

        [Fact]
        public void AStoredUserStartsOnVerifyPage()
        {
            TestServer.NewDevice();
            // The options are set on App, then SaveChanges for UserLocalInfo writes them to the
            // new data folder, where the next start reads them.
            App.CurrentAndroidOptions = new AndroidOptions { ID = 1, UserId = Guid.NewGuid().ToString(), UserName = "someone" };
            new LanberaDatabase().SaveChanges(LocalDBTables.UserLocalInfo);

            new AndroidHost.Host().Start("002_App5Droid");

            Assert.IsType<VerifyPage>(Xamarin.Forms.Application.Current.MainPage);
            Assert.Equal("someone", App.CurrentUserName);
        }
    }
}
