/*
 * Holds one comment's text, its author and message IDs and an optional date, plus virtual
 * references to the related MoodBase and User objects.
 */
namespace SharedModel
{
    using System;
    
    public class Comment
    {
        public System.Guid ID { get; set; }
        public string content { get; set; }
        public Nullable<System.Guid> UserID { get; set; }
        public Nullable<System.Guid> MsgID { get; set; }
        public Nullable<System.DateTime> CommentDate { get; set; }
    
        public virtual MoodBase MoodBase { get; set; }
        public virtual User User { get; set; }
    }
}
