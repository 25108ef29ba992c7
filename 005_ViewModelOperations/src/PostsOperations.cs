using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SharedModel;

namespace App5.ViewModelOperations
{
    /// <summary>
    /// Posts, feeds, comments and feedback on the server. A failed request gives the result's
    /// default value (false, null), which the callers test.
    /// </summary>
    public class PostsOperations
    {
        public static PostsOperations Instance { get; } = new PostsOperations();

        static string E(string value)
        {
            return Uri.EscapeDataString(value ?? string.Empty);
        }

        static Task<T> Get<T>(string url)
        {
            return LanberaApiClient.Instance.GetRequest<T>(url, false);
        }

        public Task<bool> DeletePost(string postId)
        {
            return Get<bool>($"Posts/DeletePost?postId={E(postId)}");
        }

        public Task<PostList> GetFollowingPosts(int pageNo, string userName, string userId)
        {
            return Get<PostList>($"Posts/GetFollowingPosts?pageNo={pageNo}&userName={E(userName)}&userId={E(userId)}");
        }

        /// <summary>
        /// Who gave the post the feedback actionType ("1" likes, "2" hugs), as seen by userId.
        /// </summary>
        public Task<List<sp_GetPostFeedBackDetails_Result>> GetPostFeedback(string postId, string userId, string actionType)
        {
            return Get<List<sp_GetPostFeedBackDetails_Result>>($"Posts/GetPostFeedback?postId={E(postId)}&userId={E(userId)}&actionType={E(actionType)}");
        }

        /// <summary>
        /// The newest posts, of one mood or interest when moodOrTopicId is given, of one user when
        /// userId is given.
        /// </summary>
        public Task<PostList> GetRecentPosts(int pageNo, string userName, string moodOrTopicId, PostType postType, string userId = null, bool isTopic = false)
        {
            return Get<PostList>($"Posts/GetRecentPosts?pageNo={pageNo}&userName={E(userName)}&topicOrMoodId={E(moodOrTopicId)}&postType={(int)postType}&userId={E(userId)}&isTopic={isTopic}");
        }

        public Task<PostList> GetSameInterestsPosts(int pageNo, string userName, string userId)
        {
            return Get<PostList>($"Posts/GetSameInterestsPosts?pageNo={pageNo}&userName={E(userName)}&userId={E(userId)}");
        }

        /// <summary>
        /// The post's comments.
        /// </summary>
        public Task<List<sp_GetPostComments_Result>> GetSelectedPost(string postId)
        {
            return Get<List<sp_GetPostComments_Result>>($"Posts/GetPostComments?postId={E(postId)}");
        }

        public Task<PostList> GetSelfiesPosts(int pageNo, string userName, string userId)
        {
            return Get<PostList>($"Posts/GetSelfiesPosts?pageNo={pageNo}&userName={E(userName)}&userId={E(userId)}");
        }

        public Task<PostList> GetTopPosts(string userName, string topicId, PostType postType)
        {
            return Get<PostList>($"Posts/GetTopPosts?userName={E(userName)}&topicId={E(topicId)}&postType={(int)postType}");
        }

        /// <summary>
        /// "1" done, "0" failed.
        /// </summary>
        public Task<string> NotASelfie(string postId)
        {
            return Get<string>($"Posts/NotASelfie?postId={E(postId)}");
        }

        /// <summary>
        /// "1" reported, "2" already reported from this phone, "0" failed.
        /// </summary>
        public Task<string> ReportPost(string postId, string phoneId)
        {
            return Get<string>($"Posts/ReportPost?postId={E(postId)}&phoneId={E(phoneId)}");
        }

        /// <summary>
        /// A like ("Action" "1"), hug ("2") or comment ("3"); "Succeeded", or "Spamming" for a
        /// comment repeated soon after.
        /// </summary>
        public Task<string> SubmitFeedback(Dictionary<string, object> feedback)
        {
            return LanberaApiClient.Instance.PostRequest<Dictionary<string, object>, string>("Posts/SubmitFeedback", feedback, false);
        }

        /// <summary>
        /// The user's feedback on the app.
        /// </summary>
        public Task<string> SubmitFeedback(string userId, string text)
        {
            return LanberaApiClient.Instance.PostRequest<string, string>($"users/SubmitAppFeedback?userId={E(userId)}", text, false);
        }

        /// <summary>
        /// "1" posted, "2" posted too soon after the last post, "0" failed.
        /// </summary>
        public Task<string> SubmitPost(Dictionary<string, object> post)
        {
            return LanberaApiClient.Instance.PostRequest<Dictionary<string, object>, string>("Posts/SubmitPost", post, false);
        }
    }
}
