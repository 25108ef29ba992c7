/*
 * Holds one row of the report-posts query result. It has many of the same post fields as
 * PostFinalEntity, but as plain properties with no change notification. It has no equivalents of
 * the special-item flags such as IsAds, nor of FullHeight or ThumbnailUrl.
 */
namespace SharedModel
{
    using System;
    
    public class sp_GetReportPosts_Result
    {
        public System.Guid PostID { get; set; }
        public string UserId { get; set; }
        public int MoodNo { get; set; }
        public string MoodId { get; set; }
        public string InterestId { get; set; }
        public int TextRowHeight { get; set; }
        public string UserImg { get; set; }
        public string Name { get; set; }
        public Nullable<bool> HasMood { get; set; }
        public string MoodIcon { get; set; }
        public string Mood { get; set; }
        public string Hushtag { get; set; }
        public string PostText { get; set; }
        public string MediaUrl { get; set; }
        public Nullable<bool> HasVideo { get; set; }
        public int ImageRowHeight { get; set; }
        public Nullable<int> MediaType { get; set; }
        public int Likes { get; set; }
        public int Hugs { get; set; }
        /// <summary>
        /// Nullable here, unlike the Int32 NumOfComments in PostFinalEntity, so copying a row
        /// across needs a rule for what a null becomes.
        /// </summary>
        public Nullable<int> NumOfComments { get; set; }
        public string PostTime { get; set; }
        public Nullable<bool> HasImage { get; set; }
        public int MoodRowHeight { get; set; }
        public Nullable<bool> IsNews { get; set; }
        public string NewsSource { get; set; }
        public string NewsUrl { get; set; }
        public string NewsTitle { get; set; }
        public string LikeImg { get; set; }
        public string HugImg { get; set; }
        public string CommentImg { get; set; }
        public double FullWidth { get; set; }
        public string VideoThumbnail { get; set; }
    }
}
