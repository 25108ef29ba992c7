/*
 * Models one chat message: the sender and recipient as both IDs and strings, the content and time,
 * an unread flag, an optional attached image and a visibility flag for each side. It points to its
 * conversation through ConversationID and the Conversation reference, and it also holds a separate
 * Conversations collection.
 */
namespace SharedModel
{
    using System;
    using System.Collections.Generic;
    
    public class Message
    {
        public Message()
        {
            // Starts Conversations as an empty set, so a new instance has a collection rather than
            // null.
            this.Conversations = new HashSet<Conversation>();
        }
    
        public System.Guid ID { get; set; }
        public System.Guid UserFromID { get; set; }
        public System.Guid UserToID { get; set; }
        public string UserFrom { get; set; }
        public string UserTo { get; set; }
        public string MsgContent { get; set; }
        public System.DateTime MsgTime { get; set; }
        public bool IsUnread { get; set; }
        public System.Guid ConversationID { get; set; }
        public Nullable<bool> VisibleForFrom { get; set; }
        public Nullable<bool> VisibleForTo { get; set; }
        public string AttachedImg { get; set; }
    
        public virtual ICollection<Conversation> Conversations { get; set; }
        public virtual Conversation Conversation { get; set; }
    }
}
