/*
 * Stores a named message with its time, keyed by id.
 */
using System;

namespace SharedModel
{
    public class Something
    {
        public System.Guid ID { get; set; }
    public string Name { get; set; }
    public string Message { get; set; }
    public System.DateTime MsgTime { get; set; }
    }
}
