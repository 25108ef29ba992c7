/*
 * Holds a page of user search results and requests more when the last row scrolls into view. The
 * constructor copies the initial results into an observable list and titles the page with their
 * count. The item-appearing handler skips the event while loading, when the list is empty, when no
 * more can be loaded, or during a rest period. It starts a load only for the final item, and only
 * once per item ID. The timer ends the rest period.
 */
using ReactiveUI;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Timers;
using Xamarin.Forms;

namespace App5.ViewModels
{
    public class UsersListViewModel: INotifyPropertyChanged
    {
        private string _pageTitle;
        private bool _pageLoading;
        private bool _inRestTime;
        private Timer _timer;
        private Guid _lastIdAppeared;
        private bool _cantLoadMore;

        public INavigation Navigation { get; set; }
        public ObservableCollection<sp_SearchUsers_Result> Users { get; set; }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value;
                PropertyChanged(this, new PropertyChangedEventArgs("PageTitle"));
            }
        }
        public bool IsLoading
        {
            get { return _pageLoading; }
            set
            {
                _pageLoading = value;
                PropertyChanged(this, new PropertyChangedEventArgs("IsLoading"));
            }
        }

        public SearchOptions CurrentSearchOptions { get; set; }

        /// <summary>
        /// Starting with an empty delegate lets the setters raise the event with no null check,
        /// even when nothing is subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        public UsersListViewModel(INavigation PageNavigation, List<sp_SearchUsers_Result> users, SearchOptions searchOptions)
        {
            PageTitle = $"Search Result ({ users.Count()})";
            Users = new ObservableCollection<sp_SearchUsers_Result>(users);
            Navigation = PageNavigation;
            CurrentSearchOptions = searchOptions;
            _cantLoadMore = false;

            // Interval of 5000 ms. The timer is not started here.
            _timer = new Timer(5000);
            _timer.Elapsed += _timer_Elapsed;
        }

        void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first makes each start produce one rest period instead of a repeating tick.
            _timer.Stop();
            _inRestTime = false;
        }

        public void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (_pageLoading || Users.Count == 0 || _cantLoadMore || _inRestTime)
                {
                    return;
                }
                var item = (sp_SearchUsers_Result)e.Item;
                // Repeated appearance events for the same row do nothing after the first one.
                if (_lastIdAppeared != item.ID)
                {
                    _lastIdAppeared = item.ID;
                    // For example, with 20 users, only the item whose ID equals Users[19].ID
                    // starts a load.
                    if (item.ID == Users[Users.Count - 1].ID)
                    {
                        PageTitle = "Loading More....";
                        IsLoading = true;
                        LoadMoreItems();
                    }
                }
            }
            catch (Exception)
            {
                // Clearing the flag means a failed cast or load does not leave the first guard
                // blocking every later event.
                IsLoading = false;
            }

        }

        private void LoadMoreItems()
        {
        }
    }
}
