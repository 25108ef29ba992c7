/*
 * Wraps the user, profile, message and interest endpoints as one-line calls through the shared
 * LanberaApiClient instance. Each method builds a relative path under users/, UserProfile/,
 * Messages/ or Interests/ and returns the client's task without awaiting it. Every string query
 * value passes through E first. Most calls are GETs through Get, while AddUserPhoto, LoginUser and
 * SetUserProfile POST a body instead. Every call passes false as the client's last argument.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedModel;

namespace App5.ViewModelOperations
{
    /// <summary>
    /// Users' accounts, profiles, photos, follows and blocks on the server. A failed request gives
    /// the result's default value (false, null), which the callers test.
    /// </summary>
    public class UsersOperations
    {
        /// <summary>
        /// The class has no fields, so this shared instance behaves exactly like any new one.
        /// </summary>
        public static UsersOperations Instance { get; } = new UsersOperations();

        static string E(string value)
        {
            // Percent-escapes one query value, so "a b&c" becomes "a%20b%26c" and cannot split the
            // query. A null becomes an empty value, because Uri.EscapeDataString throws on null.
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        static Task<T> Get<T>(string url)
        {
            // Every GET in the class goes through here, so all of them pass the same false flag to
            // the client.
            return LanberaApiClient.Instance.GetRequest<T>(url, false);
        }

        public Task<string> AddUserPhoto(string userId, byte[] image)
        {
            // The image bytes travel as the POST body, and only userId goes in the query.
            return LanberaApiClient.Instance.PostRequest<byte[], string>($"users/AddUserPhoto?userId={E(userId)}", image, false);
        }

        public Task<bool> BanUser(string userName)
        {
            return Get<bool>($"users/BanUser?userName={E(userName)}");
        }

        public Task<bool> BlockUser(string userId, string toBeBlockedId)
        {
            // The query key is spelled toBeBlockedID, which differs in case from the parameter
            // name.
            return Get<bool>($"users/BlockUser?userId={E(userId)}&toBeBlockedID={E(toBeBlockedId)}");
        }

        public Task<bool> DeactivateUser(string userId)
        {
            return Get<bool>($"users/DeactivateUser?userId={E(userId)}");
        }

        public Task<bool> DeleteConversation(string targetUserId, string userId)
        {
            // The method takes the target first but puts userId first in the query, so callers
            // must pass the arguments in the method's order.
            return Get<bool>($"Messages/DeleteConversation?userId={E(userId)}&targetUserId={E(targetUserId)}");
        }

        public Task<bool> DeleteConversationByID(string convoId, string userId)
        {
            return Get<bool>($"Messages/DeleteConversationByID?convoId={E(convoId)}&userId={E(userId)}");
        }

        public Task<bool> DeleteUserPhoto(string userId, string imgUrl)
        {
            return Get<bool>($"users/DeleteUserPhoto?userId={E(userId)}&imgUrl={E(imgUrl)}");
        }

        public Task<bool> FollowUser(string followerId, string userToFollowName)
        {
            return Get<bool>($"UserProfile/FollowUser?followerId={E(followerId)}&userToFollowName={E(userToFollowName)}");
        }

        public Task<List<UserFollower>> GetBlockedUsers(string userId, int pageNo)
        {
            // pageNo is an int, so it is sent unescaped; for example, page 2 gives "&pageNo=2".
            return Get<List<UserFollower>>($"users/GetBlockedUsers?userId={E(userId)}&pageNo={pageNo}");
        }

        public Task<List<UserFollower>> GetFollowedUsers(string userId, int pageNo)
        {
            return Get<List<UserFollower>>($"UserProfile/GetFollowedUsers?userId={E(userId)}&pageNo={pageNo}");
        }

        public Task<List<UserFollower>> GetUseFollowers(string userId, int pageNo)
        {
            return Get<List<UserFollower>>($"UserProfile/GetUserFollowers?userId={E(userId)}&pageNo={pageNo}");
        }

        /// <summary>
        /// The names of the user's photos; a photo is served at photos/{name}.jpg.
        /// </summary>
        public Task<List<string>> GetUsePhotos(string userId)
        {
            return Get<List<string>>($"users/GetUserPhotos?userId={E(userId)}");
        }

        /// <summary>
        /// The user's name, photo address and score text.
        /// </summary>
        public Task<string[]> GetUserOfTheDay()
        {
            return Get<string[]>("users/GetUserOfTheDay");
        }

        public Task<UserProfileEntity> GetUserProfile(string userIdOrName)
        {
            // A user id and a user name both go under the single key "id".
            return Get<UserProfileEntity>($"UserProfile/GetProfile?id={E(userIdOrName)}");
        }

        public Task<LoginResult> LoginUser(CredentialOptions options)
        {
            // The credentials are sent as the POST body rather than in the query.
            return LanberaApiClient.Instance.PostRequest<CredentialOptions, LoginResult>("users/Login", options, false);
        }

        public Task<bool> ReactivateUser(string userId)
        {
            return Get<bool>($"users/ReactivateUser?userId={E(userId)}");
        }

        public Task<List<GetCommonInterestsForTwo_Result>> SeacrhInterestsBetweenTwo(string userId, string targetedUserId)
        {
            // The method's targetedUserId is sent under the key targetUserId.
            return Get<List<GetCommonInterestsForTwo_Result>>($"Interests/SearchInterestsBetweenTwo?userId={E(userId)}&targetUserId={E(targetedUserId)}");
        }

        public Task<bool> SetUserProfile(UserProfileEntity profile)
        {
            // The whole profile object is posted; the result reports the outcome as a bool.
            return LanberaApiClient.Instance.PostRequest<UserProfileEntity, bool>("UserProfile/UpdateProfile", profile, false);
        }

        public Task<bool> StalkUser(string userId, string targetUserName)
        {
            return Get<bool>($"users/StalkUser?userId={E(userId)}&targetUserName={E(targetUserName)}");
        }

        public Task<bool> TestConnection()
        {
            return Get<bool>("users/TestConnection");
        }

        public Task<bool> UpdateAppVersion(string version)
        {
            // The version is escaped like every other value, so "1.2 beta" is sent as
            // "1.2%20beta".
            return Get<bool>($"users/UpdateAppVersion?version={E(version)}");
        }

        public Task<bool> UpdateCurrentMood(string userId, string moodType)
        {
            // moodType is sent under the key "mood".
            return Get<bool>($"users/UpdateCurrentMood?userId={E(userId)}&mood={E(moodType)}");
        }

        /// <summary>
        /// A null token takes the user's token off the server.
        /// </summary>
        public Task<bool> UpdateUserToken(string userId, string token)
        {
            // A null token passes through E as an empty value, so UpdateUserToken("u1", null)
            // requests "users/UpdateUserToken?userId=u1&token=".
            return Get<bool>($"users/UpdateUserToken?userId={E(userId)}&token={E(token)}");
        }
    }
}
