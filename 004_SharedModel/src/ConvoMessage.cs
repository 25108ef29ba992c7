using System;

namespace SharedModel
{
    /// <summary>
    /// One message of a conversation as read. IsSeen and IsSelfMsg are 1 for yes, 0 for no.
    /// </summary>
    public class ConvoMessage
    {
        public Guid MsgID { get; set; }
        public string MsgContent { get; set; }
        public string ImageUrl { get; set; }
        public DateTime MsgTime { get; set; }
        public int IsSeen { get; set; }
        public int IsSelfMsg { get; set; }
    }
}
