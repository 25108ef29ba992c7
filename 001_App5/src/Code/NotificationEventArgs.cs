using System;

namespace App5.Code
{
    /// <summary>
    /// A push notification; Tag names the user it came from.
    /// </summary>
    public class NotificationEventArgs : EventArgs
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Icon { get; set; }
        public string Tag { get; set; }
    }
}
