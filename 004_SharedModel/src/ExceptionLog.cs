/*
 * Records one logged exception as text, together with the time it occurred.
 */
namespace SharedModel
{
    using System;
    
    public class ExceptionLog
    {
        public System.Guid ID { get; set; }
        public string ExceptionText { get; set; }
        public System.DateTime ExceptionTime { get; set; }
    }
}
