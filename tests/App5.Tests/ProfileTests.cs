/*
 * Checks profile editing and profile photos end to end, driving the app through a Session against
 * the shared test server and reading results back over REST. The first test encodes a small JPEG
 * with SkiaSharp and picks it as the profile image through the host's file command. It then saves
 * past the gender prompt, checks the stored profile and downloads its image, and finally signs out
 * through the settings page. The second test seeds another user's photo on the server and reads it
 * back through that user's profile page.
 */
using System;
using System.IO;
using System.Linq;
using App5.Views;
using Xamarin.Forms;
using Xunit;
using Forms = Xamarin.Forms.Application;

namespace App5.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void TheNewsHeaderOpensEditProfileWhichSavesAndSignsOut()
        {
            // A new temp folder per run, so the picked file never meets an earlier one.
            var file = Path.Combine(Directory.CreateTempSubdirectory().FullName, "me.jpg");
            using (var bitmap = new SkiaSharp.SKBitmap(40, 40))
                File.WriteAllBytes(file, bitmap.Encode(SkiaSharp.SKEncodedImageFormat.Jpeg, 80).ToArray());
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            session.Run("tap News", "tap Profile");
            Assert.IsType<EditProfile>(Shell.Current.CurrentPage);

            session.Run("tap ImgPick", "tap OK", "type file " + file, "tap OK");
            // Saving with no gender chosen only raises this alert, which the next line dismisses
            // with "tap Ok" before choosing Male.
            Assert.Contains("You should select your gender", session.Run("tap LytSave"));
            session.Run("tap Ok", "tap FrmMale", "type lblCountryValue Kenya", "tap LytSave");
            var profile = Newtonsoft.Json.Linq.JObject.Parse(TestServer.Get("UserProfile/GetProfile?id=" + App.CurrentUserId + "&currentUserId="));
            Assert.Equal("Male", profile["Gender"].ToString());
            // The country typed into lblCountryValue is expected back in the profile's Latitude
            // field.
            Assert.Equal("Kenya", profile["Latitude"].ToString());
            // The image URL must start with the configured server address, so the photo was
            // uploaded to the test server itself.
            Assert.StartsWith(Environment.GetEnvironmentVariable("APP5_SERVER_URL"), profile["ImgUrl"].ToString());
            Assert.NotEmpty(new System.Net.Http.HttpClient().GetByteArrayAsync(profile["ImgUrl"].ToString()).Result);

            // The settings tap handler is called by reflection, with a null sender, through
            // Session.Call.
            session.Call(Shell.Current.CurrentPage, "OpenSettingsTap_Tapped", null, EventArgs.Empty);
            session.Run("tap FrameViewProfile");
            Assert.IsType<RegisterOptions>(Forms.Current.MainPage);
        }

        [Fact]
        public void ProfilePhotosLoadFromTheServer()
        {
            var other = TestServer.NewUser();
            var otherId = TestServer.IdOf(other);
            TestServer.Post("users/AddUserPhoto?userId=" + otherId, new byte[] { 1, 2, 3 });
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            App.OpenUserProfile(other, otherId).Wait();
            session.Run("wait 1");
            var page = Shell.Current.CurrentPage;
            // PhotosContainer is a non-public field, read by reflection; Single also asserts the
            // container holds exactly one ProfilePhotos child.
            var photos = ((StackLayout)page.GetType().GetField("PhotosContainer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(page)).Children.OfType<ProfilePhotos>().Single();
            var url = BindableLayout.GetItemsSource(photos.FindByName<Layout<View>>("FytPhotos")).Cast<UserBasicPhoto>().Single().ImgUrl;
            // The bytes served at the photo's URL must equal the three bytes posted above.
            Assert.Equal(new byte[] { 1, 2, 3 }, new System.Net.Http.HttpClient().GetByteArrayAsync(url).Result);
        }
    }
}
