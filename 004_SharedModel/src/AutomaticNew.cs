/*
 * Plain data holder for one news-style item; every member is a public auto-property with no logic,
 * so values are stored as assigned and the nullable PublishedAt may be absent.
 */
using System;

namespace SharedModel
{
    public class AutomaticNew
    {
        public int ID { get; set; }
        public int TypeId { get; set; }
        public string Title { get; set; }
        public string Author { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public string UrlToImage { get; set; }
        public string LocalTime { get; set; }
        public DateTime? PublishedAt { get; set; }
        public string Category { get; set; }
        public bool IsAds { get; set; }
        public bool IsWideView { get; set; }
        public AutomaticNew() { }
    }
}
