/*
 * Models one feed entry for display. It covers ordinary posts as well as special items marked by
 * flags such as load-more, ads, a rules warning, greetings, headlines and news. Most members are
 * auto-properties that raise no change events. LikeImg, HugImg, CommentImg, NumOfComments, Likes
 * and Hugs instead write a backing field and then call OnPropertyChanged, so a bound view
 * refreshes when those six change after the entry is shown.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SharedModel
{
    public class PostFinalEntity : INotifyPropertyChanged
    {
        /// <summary>
        /// Initialized with an empty handler, so the event is non-null before any subscriber
        /// attaches.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>
        /// CallerMemberName supplies the calling setter's property name, so each notifying setter
        /// passes no argument. For example, setting Likes to 5 raises PropertyChanged with "Likes".
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Guards against a null event, which the empty initial handler normally prevents.
            if (PropertyChanged == null)
                return;
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public Boolean IsLoadMoreItem { set; get; }
        public Boolean IsAds { set; get; }
        public Boolean IsFeedRulesWarning { set; get; }
        public Boolean IsGoodMorning { set; get; }
        public Boolean IsNewYear { set; get; }
        public Boolean IsHeadLines { set; get; }
        public Guid PostID { set; get; }
        public String UserId { set; get; }
        public Int32 MoodNo { set; get; }
        public String MoodId { set; get; }
        public String InterestId { set; get; }
        public Int32 TextRowHeight { set; get; }


        public String UserImg { set; get; }




        public String Name { set; get; }
        public System.Nullable<Boolean> HasMood { set; get; }
        public String MoodIcon { set; get; }
        public String Mood { set; get; }

        public String Hushtag { set; get; }
        public String PostText { set; get; }
        public String Comment { set; get; }

        public String MediaUrl { set; get; }
        public String ThumbnailUrl { set; get; }
        public String FinalMediaUrl { set; get; }
        public String FinalProfileUrl { set; get; }
        public String ProfilePicThumbnail { set; get; }


        public System.Nullable<Boolean> HasVideo { set; get; }
        public Int32 ImageRowHeight { set; get; }
        public System.Nullable<Int32> MediaType { set; get; }

        String _likePic;
        /// <summary>
        /// Each notifying setter raises PropertyChanged on every assignment, even when the new
        /// value equals the old one.
        /// </summary>
        public String LikeImg { set { _likePic = value; OnPropertyChanged(); } get { return _likePic; } }

        String _HugPic;
        public String HugImg { set { _HugPic = value; OnPropertyChanged(); } get { return _HugPic; } }

        String _CommentPic;
        public String CommentImg { set { _CommentPic = value; OnPropertyChanged(); } get { return _CommentPic; } }


        private Int32 _NumOfComments;
        public Int32 NumOfComments { set { _NumOfComments = value; OnPropertyChanged(); } get => _NumOfComments; }

        public String PostTime { set; get; }
        public Nullable<bool> FeedBackSent { set; get; }
        public Nullable<int> FeedbackValue { set; get; }
        public System.Nullable<Boolean> IsFake { set; get; }



        private Int32 _Likes;
        public Int32 Likes { set { _Likes = value; OnPropertyChanged(); } get => _Likes; }

        private Int32 _Hugs;
        public Int32 Hugs { set { _Hugs = value; OnPropertyChanged(); } get => _Hugs; }




        public System.Nullable<Boolean> HasImage { set; get; }

        public Int32 MoodRowHeight { set; get; }
        public Nullable<Boolean> IsNews { set; get; }
        public String NewsSource { set; get; }
        public String NewsUrl { set; get; }
        public String NewsTitle { set; get; }
        /// <summary>
        /// Carried as data only; this class does not read or act on it.
        /// </summary>
        public TimeSpan CacheDuration { get; set; }


        public Double FullWidth { get; set; }
        public Double FullHeight { get; set; }
        public string VideoThumbnail { get; set; }
    }
}
