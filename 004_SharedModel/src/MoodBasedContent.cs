/*
 * Plain data holder for one content item; no member has logic, so ContentType and RowHeight are
 * stored exactly as assigned, with no range checks.
 */
namespace SharedModel
{
    public class MoodBasedContent
    {
        public int ID { get; set; }
        public string Title { get; set; }
        public string RelatedTag { get; set; }
        public string Url { get; set; }
        public string ImageUrl { get; set; }
        public short ContentType { get; set; }
        public string Description { get; set; }
        public bool IsAds { get; set; }
        public double RowHeight { get; set; }
        public MoodBasedContent() { }
    }
}
