/*
 * Holds two Guid values as plain get/set properties, with no logic.
 */
namespace SharedModel
{
    public class BlockedUser
    {
        public System.Guid UserID { get; set; }
        public System.Guid BlockedUserID { get; set; }
    }
}
