/*
 * Stores one contact message: the sender's name, the message text and when it was sent.
 */
namespace SharedModel
{
    using System;
    
    public class ContactME
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public System.DateTime MsgTime { get; set; }
    }
}
