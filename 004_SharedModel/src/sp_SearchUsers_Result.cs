/*
 * Wraps a single settable Guid and has no other members.
 */
namespace SharedModel
{
    public class sp_SearchUsers_Result
    {
        public System.Guid ID { get; set; }
    }
}
