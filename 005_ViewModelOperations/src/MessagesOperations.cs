using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedModel;

namespace App5.ViewModelOperations
{
    /// <summary>
    /// Conversations, messages and chat presence on the server. A failed request gives the
    /// result's default value (false, null), which the callers test.
    /// </summary>
    public class MessagesOperations
    {
        public static MessagesOperations Instance { get; } = new MessagesOperations();

        static string E(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        static Task<T> Get<T>(string url)
        {
            return LanberaApiClient.Instance.GetRequest<T>(url, false);
        }

        public Task<bool> DeleteConvos(Guid[] convoIds, Guid userId)
        {
            return LanberaApiClient.Instance.PostRequest<Guid[], bool>($"Messages/DeleteConvos?userId={userId}", convoIds, false);
        }

        /// <summary>
        /// How many conversations wait for the user to answer.
        /// </summary>
        public Task<int> GetChatRequests(string userId)
        {
            return Get<int>($"Messages/GetChatRequests?userToId={E(userId)}");
        }

        /// <summary>
        /// The messages between the two users, all of them or those after fromTime.
        /// </summary>
        public Task<List<ConvoMessage>> GetConvo(string conversationId, string userId, string targetUserId, DateTime? fromTime)
        {
            return Get<List<ConvoMessage>>($"Messages/GetConvo?convoId={E(conversationId)}&userId={E(userId)}&targetUserId={E(targetUserId)}&fromTime={E(fromTime?.ToString("o"))}");
        }

        /// <summary>
        /// accepted true: the user's chats; false: the chat requests the user has not answered.
        /// </summary>
        public Task<List<sp_GetUserConversations_Result>> GetConvos(string userId, int pageNo, bool accepted)
        {
            return Get<List<sp_GetUserConversations_Result>>($"Messages/GetConvos?userId={E(userId)}&pageNo={pageNo}&accepted={accepted}");
        }

        /// <summary>
        /// { online, typing to userName } of the target user.
        /// </summary>
        public Task<bool[]> GetUserChatStatus(string targetUserName, string userName)
        {
            return Get<bool[]>($"Messages/GetUserChatStatus?targetUserName={E(targetUserName)}&userName={E(userName)}");
        }

        public Task<bool> IsMsgRead(Guid msgId)
        {
            return Get<bool>($"Messages/IsMsgRead?msgId={msgId}");
        }

        /// <summary>
        /// status "2": the user is in the app; "3": the user left it.
        /// </summary>
        public Task NotifyAll(string userName, string status)
        {
            return Get<bool>($"Messages/NotifyAll?userName={E(userName)}&status={E(status)}");
        }

        /// <summary>
        /// The id of the stored message.
        /// </summary>
        public Task<string> SendMessage(AbstractMessage msg)
        {
            return LanberaApiClient.Instance.PostRequest<AbstractMessage, string>("Messages/SendMessage", msg, false);
        }

        /// <summary>
        /// The address of the stored photo, "0" on failure.
        /// </summary>
        public Task<string> SendUserPhoto(UserPhoto photo)
        {
            return LanberaApiClient.Instance.PostRequest<UserPhoto, string>("Messages/SendUserPhoto", photo, false);
        }

        public Task SetUnreadMsgsToRead(string targetUserName, string userName)
        {
            return Get<bool>($"Messages/SetUnreadMsgsToRead?targetUserName={E(targetUserName)}&userName={E(userName)}");
        }

        public Task SetUserChatStatus(string userName, string targetUserName, bool isTyping)
        {
            return Get<bool>($"Messages/SetUserChatStatus?userName={E(userName)}&targetUserName={E(targetUserName)}&isTyping={isTyping}");
        }
    }
}
