/*
 * Posts a trend to the test service, then starts MainFeed while APP5_SERVER_URL points at loopback
 * port 1, where no service is expected to listen. The first load should fail and show "Tap to
 * retry". Once the real URL is set back, the retry tap must load the trend and remove the retry
 * label.
 */
using System;
using System.Net.Http;
using System.Text;
using Xunit;

namespace App5.Tests
{
    public class MainFeedTests
    {
        [Fact]
        public void AnUnreachableServiceOffersARetryThatLoadsTheTrends()
        {
            var url = TestServer.NewDevice();
            using (var client = new HttpClient())
                client.PostAsync(url + "/trends/addtrend", new StringContent("{\"TypeId\":1,\"Author\":\"Wire\",\"Description\":\"Rain ends the drought\"}", Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            Environment.SetEnvironmentVariable("APP5_SERVER_URL", "http://127.0.0.1:1");
            var host = new AndroidHost.Host();

            Assert.Contains("Label \"Tap to retry\"", host.Start("App5.News.Views.MainFeed"));
            // Restored before the tap, so the retry reaches the service.
            Environment.SetEnvironmentVariable("APP5_SERVER_URL", url);
            var screen = host.Run("tap Tap to retry");
            // Polls up to ten times, half a second apart, until the trend appears.
            for (int i = 0; i < 10 && !screen.Contains("Rain ends the drought"); i++)
                screen = host.Run("wait 0.5");

            Assert.Contains("Label #description \"Rain ends the drought\"", screen);
            Assert.DoesNotContain("Tap to retry", screen);
        }
    }
}
