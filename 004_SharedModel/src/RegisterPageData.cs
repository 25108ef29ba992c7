/*
 * Holds a count and a ChatUser list, null until assigned.
 */
using System.Collections.Generic;

namespace SharedModel
{
    public class RegisterPageData
    {
        public int NumberOfUsers { get; set; }
        public List<ChatUser> RecentUsers { get; set; }
    }
}
