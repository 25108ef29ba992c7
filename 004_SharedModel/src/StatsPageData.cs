/*
 * Groups three counts and two lists; the constructor creates both lists empty, so they are not
 * null unless a setter assigns null.
 */
using System.Collections.Generic;

namespace SharedModel
{
    public class StatsPageData
    {
        public StatsPageData()
        {
            RecommendedUsers = new List<SimpleUser>();
            RecentNotifications = new List<sp_GetLastActivities_Result>();
        }
        public int Followers { get; set; }
        public int Points { get; set; }
        public int Msgs { get; set; }
        public List<SimpleUser> RecommendedUsers { get; set; }
        public List<sp_GetLastActivities_Result> RecentNotifications { get; set; }
    }
}
