/*
 * Holds one member's account, profile, location, points, chat and notification data. It also holds
 * ten related collections: blocks, comments, two conversation sets, message feedback, point
 * records, stalkers, common likes, followers and wellness rows. The class only stores values, and
 * nothing here keeps counters or flags in step with each other or with the collections.
 */
using System;
using System.Collections.Generic;

namespace SharedModel
{
    public class User
    {
        /// <summary>
        /// Starts every collection as an empty set, so code can add to any of them at once without
        /// a null check. Each set drops entries that the element type's equality treats as
        /// duplicates.
        /// </summary>
        public User()
        {
            this.BlockedUsers = new HashSet<BlockedUser>();
            this.Comments = new HashSet<Comment>();
            this.Conversations = new HashSet<Conversation>();
            // Conversations and Conversations1 are two separate sets of the same type, and adding
            // to one does not add to the other.
            this.Conversations1 = new HashSet<Conversation>();
            this.MsgsFeedbacks = new HashSet<MsgsFeedback>();
            // Points1 holds Point records and is kept apart from the Points decimal total, which
            // it does not update.
            this.Points1 = new HashSet<Point>();
            this.Stalkers = new HashSet<Stalker>();
            this.UserCommonLikes = new HashSet<UserCommonLike>();
            this.UserFollowers = new HashSet<UserFollower>();
            this.WellnessUsers = new HashSet<WellnessUser>();
        }
    
        public System.Guid ID { get; set; }
        public int UserNo { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Likes and GrowUps are plain ints that start at 0, while Hugs and most other fields are
        /// nullable and start as null.
        /// </summary>
        public int Likes { get; set; }
        public int GrowUps { get; set; }
        public Nullable<int> Hugs { get; set; }
        public Nullable<int> Age { get; set; }
        public Nullable<bool> Gender { get; set; }
        public Nullable<bool> Visible { get; set; }
        public Nullable<bool> Online { get; set; }
        public string LastMood { get; set; }
        public string Status { get; set; }
        public Nullable<System.Guid> ImgName { get; set; }
        /// <summary>
        /// Longitude and Latitude are kept as strings, so any numeric use must parse them first.
        /// </summary>
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        /// <summary>
        /// Points is a nullable decimal, while TodayPoints, WeekPoints and MonthPoints are nullable
        /// ints, and nothing here derives one from the others.
        /// </summary>
        public Nullable<decimal> Points { get; set; }
        public Nullable<int> TodayPoints { get; set; }
        public Nullable<int> WeekPoints { get; set; }
        public Nullable<int> MonthPoints { get; set; }
        public Nullable<bool> IsFacebookUser { get; set; }
        public Nullable<byte> ChatStatus { get; set; }
        public Nullable<System.Guid> UserChatWithNow { get; set; }
        public string Note { get; set; }
        public string Kik { get; set; }
        public string Whatsapp { get; set; }
        public string Interesets { get; set; }
        public Nullable<System.DateTime> JoinDate { get; set; }
        public Nullable<System.DateTime> LastActiveTime { get; set; }
        public Nullable<System.DateTime> LastNotificationTime { get; set; }
        public string UserVersion { get; set; }
        public string NotificationUrl { get; set; }
        public Nullable<bool> HasPhotos { get; set; }
        public Nullable<bool> CanGetNotification { get; set; }
        public Nullable<bool> ReceiveDataFrom { get; set; }
        public Nullable<System.DateTime> LastPushTime { get; set; }
        public string NotificationUrlForMessenger { get; set; }
        public string Facebook { get; set; }
        public string PhoneId { get; set; }
        public string email { get; set; }
        public Nullable<bool> IsFavorite { get; set; }
        public Nullable<bool> Deactivated { get; set; }
        public Nullable<bool> PasswordReset { get; set; }
        public Nullable<bool> IsAdmin { get; set; }
    
        public virtual ICollection<BlockedUser> BlockedUsers { get; set; }
        public virtual ICollection<Comment> Comments { get; set; }
        public virtual ICollection<Conversation> Conversations { get; set; }
        public virtual ICollection<Conversation> Conversations1 { get; set; }
        public virtual ICollection<MsgsFeedback> MsgsFeedbacks { get; set; }
        public virtual ICollection<Point> Points1 { get; set; }
        public virtual ICollection<Stalker> Stalkers { get; set; }
        public virtual ICollection<UserCommonLike> UserCommonLikes { get; set; }
        public virtual ICollection<UserFollower> UserFollowers { get; set; }
        public virtual ICollection<WellnessUser> WellnessUsers { get; set; }
    }
}
