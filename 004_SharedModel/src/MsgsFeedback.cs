/*
 * Stores one user's feedback on a message: ids, the user's name, an optional byte code and the
 * linked User.
 */
using System;

namespace SharedModel
{
    public class MsgsFeedback
    {
            public System.Guid ID { get; set; }
    public System.Guid MsgID { get; set; }
    public System.Guid UserID { get; set; }
    public string UserName { get; set; }
    public Nullable<byte> FeedbackCode { get; set; }
    
    public virtual User User { get; set; }
    }
}
