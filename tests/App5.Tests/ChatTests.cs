/*
 * Walks one chat between the current user and a second user registered straight on the test
 * server. It covers the shared-interests header, sending a message, the other side's typing status
 * and messages, going back, and a send after the other user blocks the current one.
 */
using System.Linq;
using System.Text.Json;
using System.Text.RegularExpressions;
using App5.Views;
using Xamarin.Forms;
using Xunit;

namespace App5.Tests
{
    public class ChatTests
    {
        /// <summary>
        /// Sends body through TestServer.Post and returns the root of the parsed JSON reply, ready
        /// for GetProperty.
        /// </summary>
        static JsonElement Post(string path, object body) => JsonDocument.Parse(TestServer.Post(path, body)).RootElement;

        [Fact]
        public void TheChatAsksOfSharedInterestsSendsAndReceives()
        {
            var session = new Session();
            session.RegisterVerified(Session.NewName());
            var other = Session.NewName();
            Post("users/Register", new { Name = other, Password = "secret1" });
            var otherId = Post("users/Login", new { username = other, password = "secret1" }).GetProperty("UserId").GetString();
            // At least three interests must exist, since the other user's likes use index 2.
            var interests = JsonDocument.Parse(TestServer.Get("Interests/GetInterests")).RootElement.EnumerateArray()
                .Select(i => new { ID = i.GetProperty("ID").GetString() }).ToList();
            // The current user likes interests 0 and 1 and the other user likes 0 and 2, so
            // exactly interest 0 is common; the checks below expect one Frame in each of the two
            // topic layouts.
            Post("UserProfile/UpdateProfile", new { Id = App.CurrentUserId, CommonLikes = interests.Take(2) });
            Post("UserProfile/UpdateProfile", new { Id = otherId, CommonLikes = new[] { interests[0], interests[2] } });

            // The app makes its hub client, with its push handler, on a 5 s timer once a user is in; a chat opened before then makes one without it.
            session.Run("wait 5");
            Shell.Current.GoToAsync($"ChatPage?id={otherId}&name={other}");
            session.WaitFor("#layoutLabels");
            var screen = session.WaitFor("#NC1");
            Assert.Contains("#C1 \"Common interests between you and " + other, screen);
            // The slice runs from the first topic layout to NC1; the newline in the start marker
            // keeps IndexOf from matching the start of LayoutUserTopics2.
            Assert.Single(Regex.Matches(screen[screen.IndexOf("#LayoutUserTopics\n")..screen.IndexOf("#NC1")], "Frame"));
            Assert.Single(Regex.Matches(screen[screen.IndexOf("#LayoutUserTopics2")..screen.IndexOf("#scrView")], "Frame"));

            session.Run("type txtMsg hello there", "tap ImgSend");
            Assert.Matches("\"hello there\"\n +CachedImage \\[loaded 1x1\\] \"sent.png\"", session.WaitFor("sent.png"));
            // Both server calls act as the other user; after them the chat's LblStatus must read
            // Typing...
            TestServer.Get($"Messages/NotifyAll?userName={other}&status=2");
            TestServer.Get($"Messages/SetUserChatStatus?userName={other}&targetUserName={App.CurrentUserName}&isTyping=true");
            Assert.Contains("#LblStatus \"Typing...\"", session.WaitFor("Typing..."));
            Post("Messages/SendMessage", new { UserFromId = otherId, UserToId = App.CurrentUserId, MsgContent = "fine thanks" });
            Post("Messages/SendMessage", new { UserFromId = otherId, UserToId = App.CurrentUserId, MsgContent = "😀" });
            session.WaitFor("😀");
            // The bubbles must come in the order the messages arrived: the own message, the text
            // reply, then the emoji-only reply.
            var page = Assert.IsType<NewChatPage>(PagesInstances.CurrentPage);
            Assert.Equal(new[] { "SelfChatCell", "ChatCell", "EmojiChatCell" },
                page.FindByName<StackLayout>("layoutLabels").Children.Select(b => ((ChatBubble)b).Content.GetType().Name));

            // After back the interests header is gone from the screen, yet the same NewChatPage
            // instance stays current.
            Assert.DoesNotContain("Common interests", session.Run("back"));
            Assert.Same(page, PagesInstances.CurrentPage);
            TestServer.Get($"users/BlockUser?userId={otherId}&toBeBlockedID={App.CurrentUserId}");
            session.Run("type txtMsg still there", "tap ImgSend");
            Assert.Contains("\"blocked.png\"", session.WaitFor("blocked.png"));
        }
    }
}
