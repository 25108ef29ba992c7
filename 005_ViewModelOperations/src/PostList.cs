/*
 * PostsOperations' feed calls read a page into this type and give null when the request fails. The
 * implicit operator then maps each PostFinalEntity to a RecentMoodVM, so the caller can assign the
 * page directly to a List<RecentMoodVM> variable.
 */
using System.Collections.Generic;
using System.Linq;
using SharedModel;

namespace App5.ViewModelOperations
{
    /// <summary>
    /// A feed page as the server sends it; the older pages take it as their RecentMoodVM list.
    /// </summary>
    public class PostList : List<PostFinalEntity>
    {
        public static implicit operator List<RecentMoodVM>(PostList posts)
        {
            // A null page gives null, not an empty list, because of the ?. operator. Nullable
            // bools become true only when they hold true, a null FeedbackValue becomes 0, and a
            // null MediaType stays null.
            return posts?.Select(p => new RecentMoodVM
            {
                Id = p.PostID.ToString(),
                UserId = p.UserId,
                Name = p.Name,
                NameTime = p.PostTime,
                UserImg = p.UserImg,
                Comment = p.Comment,
                Mood = p.Mood,
                MoodId = p.MoodId,
                InterestId = p.InterestId,
                MediaUrl = p.MediaUrl,
                MediaType = p.MediaType?.ToString(),
                NewsUrl = p.NewsUrl,
                HasImage = p.HasImage == true,
                FeedBackSent = p.FeedBackSent == true,
                FeedbackValue = p.FeedbackValue ?? 0,
                Likes = p.Likes,
                Hugs = p.Hugs,
                NumOfComments = p.NumOfComments,
                LikePic = p.LikeImg,
                HugPic = p.HugImg,
                CommentPic = p.CommentImg
            }).ToList();
        }
    }
}
