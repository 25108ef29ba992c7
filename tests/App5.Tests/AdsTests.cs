using System;
using System.Linq;
using App5.Views;
using App5.Views.Popups;
using Xamarin.Forms;
using Xunit;

namespace App5.Tests
{
    public class AdsTests
    {
        [Fact]
        public void EarnPointsEndsWithTheRewardOnTheServerAndInTheHeader()
        {
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            var screen = session.Call(PagesInstances.PostsPage.FindByName<HomePagePoints>("PointsControl"), "TapGestureRecognizer_Tapped", null, EventArgs.Empty);
            Assert.Equal("10", TestServer.Get("users/GetUserPoints?userID=" + App.CurrentUserId));
            Assert.Contains("#LblPoints \"10\"", session.Run("wait 1"));
        }

        [Fact]
        public void WatchingAVideoWithTooFewPointsOpensTheChat()
        {
            var other = TestServer.NewUser();
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            App.OpenChatPage(TestServer.IdOf(other), other).Wait();
            session.Run("show");
            var popup = Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.OfType<NotEnoughPoints>().Single();
            var screen = session.Call(popup, "BtnWatchVideo_Clicked", null, EventArgs.Empty);
            Assert.IsType<NewChatPage>(Shell.Current.CurrentPage);
            Assert.DoesNotContain("NotEnoughPoints", session.Run("wait 1"));
        }
    }
}
