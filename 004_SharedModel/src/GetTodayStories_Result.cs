/*
 * Plain data record for one story: author name and image, mood text, content, post time, a
 * relative-time string and a seen flag.
 */
namespace SharedModel
{
    public class GetTodayStories_Result
    {
        public System.Guid ID { get; set; }
        public string Username { get; set; }
        public string UserImg { get; set; }
        public string MoodText { get; set; }
        public string StoryContent { get; set; }
        public System.DateTime StoryTime { get; set; }
        public string TimeAgo { get; set; }
        /// <summary>
        /// Nullable, so it allows a third state besides true and false.
        /// </summary>
        public bool? IsSeen { get; set; }
    }
}
