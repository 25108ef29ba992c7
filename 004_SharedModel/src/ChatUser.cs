/*
 * Three settable strings; RegisterPageData carries a list of these as RecentUsers.
 */
namespace SharedModel
{
    public class ChatUser
    {
        public string Name { get; set; }
        public string ImgSource { get; set; }
        public string ImgName { get; set; }
    }
}
