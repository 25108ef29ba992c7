/*
 * Represents a conversation between two users, keyed by ConvoID. It holds an optional ID of the
 * last message and a visibility flag for each participant.
 */
namespace SharedModel
{
    using System;
    using System.Collections.Generic;
    
    public class Conversation
    {
        public Conversation()
        {
            // Starts Messages as an empty set, so a new instance has a collection to add to.
            this.Messages = new HashSet<Message>();
        }
    
        public System.Guid ConvoID { get; set; }
        public System.Guid FirstUserID { get; set; }
        public System.Guid SecondUserID { get; set; }
        public Nullable<System.Guid> LastMsgID { get; set; }
        /// <summary>
        /// Both visibility flags are nullable, so an unset value is distinct from false, and
        /// readers must choose how to treat null.
        /// </summary>
        public Nullable<bool> VisibleForFirst { get; set; }
        public Nullable<bool> VisibleForSecond { get; set; }
    
        public virtual Message Message { get; set; }
        public virtual ICollection<Message> Messages { get; set; }
        public virtual User User { get; set; }
        public virtual User User1 { get; set; }
    }
}
