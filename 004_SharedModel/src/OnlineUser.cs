/*
 * Holds an id and an optional user count, with no behavior.
 */
using System;

namespace SharedModel
{
    public class OnlineUser
    {
        public System.Guid ID { get; set; }
    public Nullable<int> NumOfUsers { get; set; }
    }
}
