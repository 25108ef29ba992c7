using System;

namespace SharedModel
{
    /// <summary>
    /// A user search. LastActiveTime is the paging cursor: null asks for the first page, else
    /// for the users after the one last shown.
    /// </summary>
    public class SearchFilters
    {
        public Guid UserId { get; set; }
        public string SearchId { get; set; }
        public SearchType SearchType { get; set; }
        public Nullable<DateTime> LastActiveTime { get; set; }
        public bool OnlyFemale { get; set; }
        public bool OnlyMale { get; set; }
        public bool WithPic { get; set; }
        public Nullable<int> Age { get; set; }
        public string Location { get; set; }
        public int LastUserNo { get; set; }
    }
}
