/*
 * A Guid and two strings, all settable, with no logic of its own.
 */
namespace SharedModel
{
    public class SimpleUser
    {
        public System.Guid ID { get; set; }
        public string Name { get; set; }
        public string ImgName { get; set; }
    }
}
