using System;

namespace SharedModel
{
    /// <summary>
    /// A message being sent. Senders fill either the Guid pair UserFromID/UserToID or the string
    /// pair UserFromId/UserToId.
    /// </summary>
    public class AbstractMessage
    {
        public string MsgContent { get; set; }
        public string AttachedImg { get; set; }
        public byte[] ImgBytes { get; set; }
        public Guid UserId { get; set; }
        public string UserFrom { get; set; }
        public Guid UserFromID { get; set; }
        public string UserFromId { get; set; }
        public string UserTo { get; set; }
        public Guid UserToID { get; set; }
        public string UserToId { get; set; }
    }
}
