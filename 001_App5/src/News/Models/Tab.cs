/*
 * Holds the state of one feed tab for binding: its title, page number, article list and the error,
 * refreshing and busy flags that the feed view model toggles while loading, with notifications
 * supplied by the base view model.
 */
using System;

namespace App5.News.Models
{
    public class Tab : PSC.Xamarin.MvvmHelpers.BaseViewModel
    {
        private string _title;
        private int _articlePage;
        private bool _hasError;
        private bool _isRefreshing;
        private PSC.Xamarin.MvvmHelpers.ObservableRangeCollection<TrendItem> _articles;

        public string Title
        {
            // Returns the stored title upper-cased, so it must be set before it is read.
            get { return _title.ToUpper(); }
            set { _title = value; OnPropertyChanged("Title"); }
        }


    
        public int ArticlePage
        {
            get { return _articlePage; }
            set { _articlePage = value; OnPropertyChanged("ArticlePage"); }
        }

        public bool HasError
        {
            get { return _hasError; }
            set { _hasError = value; OnPropertyChanged("HasError"); }
        }
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { _isRefreshing = value; OnPropertyChanged("IsRefreshing"); }
        }
        public PSC.Xamarin.MvvmHelpers.ObservableRangeCollection<TrendItem> Articles
        {
            get { return _articles; }
            set { _articles = value; OnPropertyChanged("Articles"); }
        }
        public Tab()
        {
            Articles = new PSC.Xamarin.MvvmHelpers.ObservableRangeCollection<TrendItem>();
            // A new tab starts busy until its first load clears the flag.
            IsBusy = true;
        }
    }
}
