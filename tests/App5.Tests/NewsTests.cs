/*
 * Checks that the chosen news language survives a restart. One AR and one EN item are seeded, and
 * Arabic is chosen by calling the page's sub_ItemTapped handler through Session.Call. A new
 * session on the same device must show Arabic and list only AR items in LvNews.
 */
using System.Collections.Generic;
using System.Linq;
using App5.Views;
using SharedModel;
using Xamarin.Forms;
using Xunit;

namespace App5.Tests
{
    public class NewsTests
    {
        [Fact]
        public void NewsShowsTheItemsOfTheChosenLanguageAfterARestart()
        {
            TestServer.Post("test/AddNews", new { Title = "Arabic headline", Category = "AR", Url = "http://news.example/ar" });
            TestServer.Post("test/AddNews", new { Title = "English headline", Category = "EN", Url = "http://news.example/en" });
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            session.Run("tap News");
            // The handler is called directly with the name "Arabic" and the code "AR".
            session.Call(Shell.Current.CurrentPage, "sub_ItemTapped", "Arabic", "AR");
            Assert.Contains("Arabic headline", session.Run("wait 1"));

            // newDevice false keeps local data, so the choice must be read back after the restart.
            session = new Session(newDevice: false);
            var screen = session.Run("tap News");
            Assert.Contains("\"Arabic\"", screen);
            var items = ((IEnumerable<AutomaticNew>)Shell.Current.CurrentPage.FindByName<CollectionView>("LvNews").ItemsSource).ToList();
            Assert.Contains(items, n => n.Title == "Arabic headline");
            // Every listed item must be in the AR category, not just the seeded one.
            Assert.All(items, n => Assert.Equal("AR", n.Category));
        }
    }
}
