/*
 * Holds one row of a user search, with no logic.
 */
using System;

namespace SharedModel
{
    public class sp_SearchUsersDetails_Result
    {
        public System.Guid ID { get; set; }
        public string IdStr { get; set; }
        public int UserNo { get; set; }
        public string Name { get; set; }
        public string ImgName { get; set; }
        public double ImgWidth { get; set; }
        /// <summary>
        /// Same nullable type as SearchFilters.LastActiveTime, the paging cursor, so the last row's
        /// value can be passed back to ask for the next page.
        /// </summary>
        public Nullable<DateTime> LastActiveTime { get; set; }
        public string LastActive { get; set; }
        public string UserContacts { get; set; }
        public bool UserContactsVisible { get; set; }
        public string UserIterests { get; set; }
    }
}
