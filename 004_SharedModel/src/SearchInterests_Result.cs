/*
 * A Guid and a string, both settable, with no logic.
 */
namespace SharedModel
{
    public class SearchInterests_Result
    {
        public System.Guid ID { get; set; }
        public string CommonLikeName { get; set; }
    }
}
