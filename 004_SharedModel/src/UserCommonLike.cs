/*
 * Value-type pair of an ID and a name, copied on assignment.
 */
namespace SharedModel
{
    public struct UserCommonLike
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
    }
}
