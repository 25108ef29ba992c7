/*
 * Plain data holder for one user in a search result; all members are auto-properties with no
 * logic. Age and AgeStr, and LastActiveTime and LastActive, sit side by side, and nothing here
 * derives one from the other, so each pair is set separately.
 */
using System;

namespace SharedModel
{
    public class SearchUsersThreeOptions_Result
    {
        public System.Guid ID { get; set; }
        public int UserNo { get; set; }
        public string Name { get; set; }
        public string ProfilePic { get; set; }
        public string AgeStr { get; set; }
        public Nullable<int> Age { get; set; }
        public string Gender { get; set; }
        public float ItemOpacity { get; set; }
        public string TimeColor { get; set; }
        public string UserCountry { get; set; }
        public string UserContacts { get; set; }
        public string LastMood { get; set; }
        public Nullable<System.DateTime> LastActiveTime { get; set; }
        public string LastActive { get; set; }
        public string UserIterests { get; set; }
        public Nullable<decimal> UserPoints { get; set; }
        public SearchUsersThreeOptions_Result() { }
    }
}
