/*
 * Plain data holder for one group in a search result, with no logic or validation.
 */
namespace SharedModel
{
    public class SearchGroups_Result
    {
        public int ID { get; set; }
        public string GroupName { get; set; }
        public string InterestName { get; set; }
        public string GroupPhoto { get; set; }
        public int NumOfUsers { get; set; }
        public SearchGroups_Result() { }
    }
}
