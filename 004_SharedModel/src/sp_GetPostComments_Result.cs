/*
 * Plain data holder for one comment row; the sender and post identifiers, the date and the
 * IsSticker and IsText flags are nullable, so readers must handle missing values, while IsAdmin
 * and Id are non-nullable.
 */
using System;

namespace SharedModel
{
    public class sp_GetPostComments_Result
    {
        public bool IsAdmin { get; set; }
        public Guid Id { get; set; }
        public string CommentContent { get; set; }
        public Nullable<Guid> SenderId { get; set; }
        public Nullable<Guid> PostId { get; set; }
        public string Name { get; set; }
        public string NameTime { get; set; }
        public string CommentTime { get; set; }
        public string ProfilePic { get; set; }
        public Nullable<DateTime> CommentDate { get; set; }
        public Nullable<bool> IsSticker { get; set; }
        public Nullable<bool> IsText { get; set; }
        public sp_GetPostComments_Result() { }
    }

}
