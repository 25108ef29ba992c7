/*
 * A post as a list row. PostList's implicit conversion fills it from a PostFinalEntity, turning
 * nullable flags into bools, a null FeedbackValue into 0, and MediaType into text.
 */
namespace SharedModel
{
    public class RecentMoodVM
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string NameTime { get; set; }
        public string UserImg { get; set; }
        public string Comment { get; set; }
        public string Mood { get; set; }
        public string MoodId { get; set; }
        public string InterestId { get; set; }
        public string MediaUrl { get; set; }
        public string MediaType { get; set; }
        /// <summary>
        /// The PostList conversion does not set this, so it stays null afterwards; PostType,
        /// PowerWidth, PowerOpacity and IsFooterItem likewise keep their defaults.
        /// </summary>
        public string VideoLink { get; set; }
        public string NewsUrl { get; set; }
        public bool HasImage { get; set; }
        public PostType PostType { get; set; }
        public bool FeedBackSent { get; set; }
        public int FeedbackValue { get; set; }
        public int Likes { get; set; }
        public int Hugs { get; set; }
        public int NumOfComments { get; set; }
        public string LikePic { get; set; }
        public string HugPic { get; set; }
        public string CommentPic { get; set; }
        public int PowerWidth { get; set; }
        public double PowerOpacity { get; set; }
        public bool IsFooterItem { get; set; }
    }
}
