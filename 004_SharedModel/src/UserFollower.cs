/*
 * Element type of UserProfileEntity.UserFollowers: a Guid and two strings.
 */
namespace SharedModel
{
    public class UserFollower
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string ProfileImg { get; set; }
    }
}
