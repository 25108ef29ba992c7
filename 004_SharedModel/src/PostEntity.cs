/*
 * Holds one post, with no logic. Unlike RecentMood and RecentMoodVM, Id here is a Guid, PostType
 * is an int rather than the PostType enum, and FeedBackSent is an int rather than a bool.
 */
namespace SharedModel
{
    public class PostEntity
    {
        public System.Guid Id { get; set; }
        public string UserId { get; set; }
        public string Name { get; set; }
        public string NameTime { get; set; }
        public string UserImg { get; set; }
        public string Comment { get; set; }
        public string Mood { get; set; }
        public string MoodId { get; set; }
        public int MoodNo { get; set; }
        public string InterestId { get; set; }
        public string MediaUrl { get; set; }
        public int PostType { get; set; }
        public int FeedBackSent { get; set; }
        public int FeedbackValue { get; set; }
        public int Likes { get; set; }
        public int Hugs { get; set; }
        public int NumOfComments { get; set; }
    }
}
