// Stand-in for the social app's backend (not reachable here): conversations, messages, chat presence.
using System.Globalization;
using Microsoft.AspNetCore.Mvc;
using SharedModel;
using static Server.Store;

namespace Server
{
    public static class MessagesApi
    {
        const int PageSize = 20;

        public static void MapMessages(this IEndpointRouteBuilder api, Store s)
        {
            var messages = api.MapGroup("Messages");
            // The message's id; "0" when it cannot be delivered (no such user, or nothing to send), "Blocked" when either has blocked the other.
            messages.MapPost("SendMessage", (AbstractMessage m) =>
            {
                var from = s.Find(m.UserFromID != Guid.Empty ? m.UserFromID.ToString() : m.UserFromId) ?? s.Find(m.UserFrom);
                var to = s.Find(m.UserToID != Guid.Empty ? m.UserToID.ToString() : m.UserToId) ?? s.Find(m.UserTo);
                if (from == null || to == null || from == to || from.Banned
                    || string.IsNullOrEmpty(m.MsgContent) && string.IsNullOrEmpty(m.AttachedImg))
                    return Results.Json("0");
                if (to.Blocked.Contains(from.Id) || from.Blocked.Contains(to.Id))
                    return Results.Json("Blocked");
                var convo = Between(s, from, to);
                if (convo == null)
                    s.Convos.Add(convo = new Convo { First = from, Second = to });
                // An answer accepts the chat request.
                if (from == convo.Second)
                    convo.Accepted = true;
                var message = new ChatMessage { From = from, To = to, Text = m.MsgContent, ImageUrl = m.AttachedImg };
                convo.Messages.Add(message);
                from.TypingTo = null;
                SignalR.ClassicHub.SendToUser(to.Id.ToString(), from.Id.ToString(), "Messages");
                return Results.Json(message.Id.ToString());
            });
            // The photo's address, "0" when there is none.
            messages.MapPost("SendUserPhoto", (UserPhoto p) =>
                Results.Json(p.FileContent == null || p.FileContent.Length == 0 ? "0" : $"{s.Root}/photos/{s.AddPhoto(p.FileContent)}.jpg"));
            // The conversation of the two users (else convoId's), after fromTime when given, oldest first.
            messages.MapGet("GetConvo", (string convoId, string userId, string targetUserId, string fromTime) =>
            {
                var me = s.Find(userId);
                var convo = Between(s, me, s.Find(targetUserId)) ?? s.Convos.FirstOrDefault(c => c.Id.ToString() == convoId?.ToLower());
                if (me == null || convo == null || convo.First != me && convo.Second != me)
                    return new List<ConvoMessage>();
                var after = string.IsNullOrEmpty(fromTime) ? DateTime.MinValue
                    : DateTime.Parse(fromTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                return convo.VisibleTo(me).Where(x => x.Time > after).Select(x => new ConvoMessage
                {
                    MsgID = x.Id,
                    MsgContent = x.Text,
                    ImageUrl = x.ImageUrl,
                    MsgTime = x.Time,
                    IsSeen = x.Read ? 1 : 0,
                    IsSelfMsg = x.From == me ? 1 : 0
                }).ToList();
            });
            // accepted true: the user's chats; false: the chat requests the user has not answered.
            messages.MapGet("GetConvos", (string userId, int pageNo, bool accepted) =>
            {
                var me = s.Find(userId);
                var found = Listed(s, me, accepted).OrderByDescending(c => c.VisibleTo(me).Max(x => x.Time));
                return Page(found, pageNo, PageSize, 1).Select(c =>
                {
                    var other = c.Other(me);
                    var last = c.VisibleTo(me).Last();
                    var unread = c.VisibleTo(me).Any(x => x.To == me && !x.Read);
                    return new sp_GetUserConversations_Result
                    {
                        ConvoID = c.Id,
                        FirstUserID = c.First.Id,
                        SecondUserID = c.Second.Id,
                        UserName = other.Name,
                        UserImg = s.ImgUrl(other.Photo),
                        LastMsg = string.IsNullOrEmpty(last.Text) ? "Photo" : last.Text,
                        LastMsgTime = Ago(last.Time),
                        StatusText = last.From == me ? "You:" : unread ? "New:" : "",
                        TitleColor = unread ? "Black" : "Gray",
                        ImgSelect = "notselected.png"
                    };
                }).ToList();
            });
            messages.MapGet("GetChatRequests", (string userToId) => Listed(s, s.Find(userToId), false).Count());
            messages.MapGet("IsMsgRead", (string msgId) => s.Convos.SelectMany(c => c.Messages).Any(x => x.Id.ToString() == msgId?.ToLower() && x.Read));
            messages.MapGet("SetUnreadMsgsToRead", (string targetUserName, string userName) =>
            {
                var me = s.Find(userName);
                var other = s.Find(targetUserName);
                foreach (var x in Between(s, me, other)?.Messages.Where(x => x.To == me) ?? Enumerable.Empty<ChatMessage>())
                    x.Read = true;
                return me != null && other != null;
            });
            messages.MapGet("SetUserChatStatus", (string userName, string targetUserName, bool isTyping) => s.SetUserChatStatus(userName, targetUserName, isTyping));
            messages.MapGet("GetUserChatStatus", (string targetUserName, string userName) => s.GetUserChatStatus(targetUserName, userName));
            messages.MapGet("NotifyAll", (string userName, string status) => s.NotifyAll(userName, status));
            // Deleting clears the messages so far for the user; the other user keeps them.
            messages.MapPost("DeleteConvos", (string userId, [FromBody] Guid[] convoIds) =>
            {
                var me = s.Find(userId);
                var found = s.Convos.Where(c => convoIds != null && convoIds.Contains(c.Id) && (c.First == me || c.Second == me)).ToList();
                found.ForEach(c => c.ClearedAt[me.Id] = DateTime.UtcNow);
                return found.Any();
            });
            messages.MapGet("DeleteConversation", (string userId, string targetUserId) =>
                Clear(Between(s, s.Find(userId), s.Find(targetUserId)), s.Find(userId)));
            messages.MapGet("DeleteConversationByID", (string convoId, string userId) =>
                Clear(s.Convos.FirstOrDefault(c => c.Id.ToString() == convoId?.ToLower()), s.Find(userId)));
        }

        static Convo Between(Store s, Account one, Account other) =>
            s.Convos.FirstOrDefault(c => c.First == one && c.Second == other || c.First == other && c.Second == one);

        /// <summary>The user's chats (accepted) or chat requests to the user, with messages the user has not deleted.</summary>
        static IEnumerable<Convo> Listed(Store s, Account me, bool accepted) =>
            s.Convos.Where(c => (c.First == me || c.Second == me) && c.VisibleTo(me).Any() && s.Visible(me, c.Other(me))
                && (accepted ? c.First == me || c.Accepted : c.Second == me && !c.Accepted));

        static bool Clear(Convo convo, Account me)
        {
            if (convo == null || convo.First != me && convo.Second != me)
                return false;
            convo.ClearedAt[me.Id] = DateTime.UtcNow;
            return true;
        }
    }
}
