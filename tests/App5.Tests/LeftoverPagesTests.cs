/*
 * Starts two pages on the host by type name. SimpleOverlay's Load button must list a to-do item
 * posted straight to the test service, and FrameBoxPage must show a colour's name with its hex
 * value.
 */
using System;
using System.Net.Http;
using System.Text;
using Xunit;

namespace App5.Tests
{
    public class LeftoverPagesTests
    {
        [Fact]
        public void SimpleOverlaysLoadListsTheServicesTasks()
        {
            var url = TestServer.NewDevice();
            // A random name tells this item apart from others on the service.
            var task = "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var client = new HttpClient())
                client.PostAsync(url + "/api/TodoAPI/PostTodoItem?myId=1", new StringContent("{\"Name\":\"" + task + "\"}", Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();
            var host = new AndroidHost.Host();
            host.Start("App5.SimpleOverlay");

            var screen = host.Run("tap Load");
            // Polls up to ten times, half a second apart, since loading can end after the tap
            // returns.
            for (int i = 0; i < 10 && !screen.Contains(task); i++)
                screen = host.Run("wait 0.5");

            Assert.Contains("item #0 \"" + task + "\"", screen);
        }

        [Fact]
        public void FrameBoxPageShowsItsColours()
        {
            var screen = new AndroidHost.Host().Start("App5.FrameBoxPage");

            // The colour name must be followed by its bytes on the next line, at the dump's
            // indentation.
            Assert.Contains("Label \"Aqua\"\n        Label \"00-FF-FF\"", screen);
        }
    }
}
