/*
 * Carries one follower row for a user: both ids plus the follower's name, optional image id and
 * optional gender flag.
 */
using System;

namespace SharedModel
{
    public class UserFollowerData
    {
            public System.Guid UserID { get; set; }
    public System.Guid FollowerID { get; set; }
    public string FollowerName { get; set; }
    public Nullable<System.Guid> FollowerImg { get; set; }
    public Nullable<bool> FollowerGender { get; set; }
    }
}
