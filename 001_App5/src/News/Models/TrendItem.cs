/*
 * Represents one article in a tab's feed: notifying properties for identifiers, text, links,
 * category and layout width, plus a publish time whose setter fills in a formatted display string.
 * Each setter stores the value and raises PropertyChanged with the property name so bound cells
 * update.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DateHelper;

namespace App5.News.Models
{
    public class TrendItem:INotifyPropertyChanged
    {
        private int _id;
        private long _trendKeywordId;
        private int _typeId;
        private string _title;
        private string _author;
        private string _description;
        private string _url;
        private string _urlToImage;
        private string _published;
        private DateTime? _publishedAt;
        private string _category;
        private bool _isWideView;
        public int ID
        {
            get { return _id; }
            set { _id = value; OnPropertyChanged("ID"); }
        }
        public long TrendKeywordId
        {
            get { return _trendKeywordId; }
            set { _trendKeywordId = value; OnPropertyChanged("TrendKeywordId"); }
        }
        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; OnPropertyChanged("TypeId"); }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; OnPropertyChanged("Title"); }
        }
        public string Author
        {
            get { return _author; }
            set { _author = value; OnPropertyChanged("Author"); }
        }
        public string Description
        {
            get { return _description; }
            set { _description = value; OnPropertyChanged("Description"); }
        }
        public string Url
        {
            get { return _url; }
            set { _url = value; OnPropertyChanged("Url"); }
        }
        public string UrlToImage
        {
            get { return _urlToImage; }
            set { _urlToImage = value; OnPropertyChanged("UrlToImage"); }
        }
        public string Published
        {
            get { return _published; }
            set { _published = value; OnPropertyChanged("Published"); }
        }
        public DateTime? PublishedAt
        {
            get { return _publishedAt; }
            // Storing the time notifies first, and the display text is then derived from it, which
            // raises a second notification for Published.
            set { _publishedAt = value; OnPropertyChanged("PublishedAt");
                // A null time leaves Published unchanged, so an earlier formatted value stays in
                // place.
                if(PublishedAt.HasValue)
                {
                    // DateTimeHelper turns the time into a long, and that number is then formatted
                    // for the feed.
                    Published = DateTimeHelper.ReturnFeedFormatedDate(DateTimeHelper.ReturnLongFromDateTime(PublishedAt.Value));
                }
            }
        }

        public string Category
        {
            get { return _category; }
            set { _category = value; OnPropertyChanged("Category"); }
        }

        /// <summary>
        /// Set by the feed view model from the item's position when a tab is first filled.
        /// </summary>
        public bool IsWideView
        {
            get { return _isWideView; }
            set { _isWideView = value; OnPropertyChanged("IsWideView"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName supplies the calling member's name when none is passed, though every
        /// setter here passes its name explicitly.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
     
    }
}
