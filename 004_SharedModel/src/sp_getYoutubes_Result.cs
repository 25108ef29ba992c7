/*
 * Plain data holder for one video post row with counts, image paths and flags; no member has
 * logic. NumOfComments, FeedbackValue and FeedBackSent are nullable, while Likes and Hugs are
 * plain ints, so a missing value reads as zero only for likes and hugs.
 */
using System;

namespace SharedModel
{
    public class sp_getYoutubes_Result
    {
        public System.Guid PostID { get; set; }
        public string UserId { get; set; }
        public string UserImg { get; set; }
        public string Name { get; set; }
        public string PostTime { get; set; }
        public string Comment { get; set; }
        public Nullable<int> NumOfComments { get; set; }
        public int Likes { get; set; }
        public int Hugs { get; set; }
        public string MediaUrl { get; set; }
        public Nullable<int> FeedbackValue { get; set; }
        public Nullable<bool> FeedBackSent { get; set; }
        public string LikeImg { get; set; }
        public string HugImg { get; set; }
        public string CommentImg { get; set; }
        public string ThumbnailUrl { get; set; }
        public bool IsAds { get; set; }
        public double RowHeight { get; set; }
        public sp_getYoutubes_Result() { }
    }
}
