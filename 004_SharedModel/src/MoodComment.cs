/*
 * Three settable strings with no logic; unset ones stay null.
 */
namespace SharedModel
{
    public class MoodComment
    {
        public string Name { get; set; }
        public string SenderId { get; set; }
        public string ProfilePic { get; set; }
    }
}
