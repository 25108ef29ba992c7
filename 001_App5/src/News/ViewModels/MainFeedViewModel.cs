/*
 * Drives the news feed by building one tab per fixed interest, then loading articles into each tab
 * in turn through a shared API client. Both commands call the same loader for the current tab, and
 * the refresh flag decides whether an already-filled tab is replaced or left alone. Each tab's
 * busy, refreshing and error flags are set around every request, so the view can show loading,
 * refresh or retry states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App5.News.Models;
using App5.ViewModelOperations;
using PSC.Xamarin.MvvmHelpers;
using Xamarin.Essentials;

namespace App5.News.ViewModels
{
    public class MainFeedViewModel : BaseViewModel
    {
        private ObservableRangeCollection<Tab> _tabItems;
        private Tab _currentTab;
        private TrendItem _currentArticle;

        public ObservableRangeCollection<Tab> TabItems
        {
            get { return _tabItems; }
            set { _tabItems = value; OnPropertyChanged("TabItems"); }
        }
        public Tab CurrentTab
        {
            get { return _currentTab; }
            set { _currentTab = value; OnPropertyChanged("CurrentTab"); }
        }
        public TrendItem CurrentArticle
        {
            get { return _currentArticle; }
            set { _currentArticle = value; OnPropertyChanged("CurrentArticle"); }
        }
        /// <summary>
        /// This shared instance is created once at type initialization, and its constructor starts
        /// loading tabs as any other instance's does.
        /// </summary>
        public static MainFeedViewModel Instance { get; } = new MainFeedViewModel();

        /// <summary>Pull to refresh: the current tab's articles again.</summary>
        public System.Windows.Input.ICommand RefreshCommand { get; }
        /// <summary>Tap to retry: loads the current tab, which is empty after an error.</summary>
        public System.Windows.Input.ICommand ReloadCommand { get; }

        public MainFeedViewModel()
        {
            TabItems = new ObservableRangeCollection<Tab>();
            CurrentTab = new Tab();
            RefreshCommand = new Xamarin.Forms.Command(async () => await LoadTabData(CurrentTab, true));
            ReloadCommand = new Xamarin.Forms.Command(async () => await LoadTabData(CurrentTab));
            GetUserData();
        }

        public async Task GetUserData()
        {
            // Clearing first means that calling this again rebuilds the tabs instead of appending
            // a second set.
            if (TabItems.Any())
            {
                TabItems.Clear();
            }
            var interestList = new List<Interest>
        {
            new Interest
            {
                Title = "Headlines"
            },
            new Interest(){ Title = "Business" },
            new Interest(){ Title = "Technology" },
            new Interest(){ Title = "Entertainment" },
            new Interest(){ Title = "Sports" },
            new Interest(){ Title = "Science" },
            new Interest(){ Title = "Health" }
        };
            foreach (var interest in interestList)
            {
                // Titles arrive already upper-cased from Interest, and each tab starts at page 1.
                TabItems.Add(new Tab
                {
                    Title = interest.Title,
                    ArticlePage = 1
                });
             
            }
            // The first tab becomes current before any loading, so the commands have a real tab to
            // act on.
            CurrentTab = TabItems[0];
            foreach (var tab in TabItems)
            {
                // Tabs load one after another, in order. Resuming on the calling context keeps
                // later tab updates on the calling thread.
                await LoadTabData(tab);
            }
        }

        //Page data loading per tab

        private async Task LoadTabData(Tab tab, bool isRefreshing = false)
        {
            await GetTopHeadlines(tab, isRefreshing).ConfigureAwait(false);
        }

        private async Task GetTopHeadlines(Tab tab, bool isRefreshing = false)
        {
            tab.HasError = false;

            try
            {


                // An empty tab always takes this branch, even on pull to refresh, so it shows the
                // busy state rather than the refreshing one.
                if (tab.Articles.Count == 0)
                {
                    tab.IsBusy = true;
                    // The request does not depend on the tab, since every tab uses the same path
                    // and query.
                    var response = await LanberaApiClient.Instance.GetRequestByUrl<List<TrendItem>>("http://trends.example/", "trends/gettrends?type=1&topOnly=0", false);

                    foreach (var item in response)
                    {
                        // The item's index in the response decides its width.
                        var position = response.IndexOf(item);
                        item.IsWideView = IsWideView(position);
                    }

                    tab.Articles.AddRange(response);
                    tab.IsBusy = false;
                }
                else
                {
                    // A filled tab is reloaded only on pull to refresh, and a plain reload leaves
                    // it as it is.
                    if (isRefreshing)
                    {
                        tab.IsRefreshing = true;
                        var response = await LanberaApiClient.Instance.GetRequestByUrl<List<TrendItem>>("http://trends.example/", "trends/gettrends?type=1&topOnly=0", false);

                        tab.Articles.ReplaceRange(response);
                        tab.IsRefreshing = false;
                    }
                }

                // An empty result counts as an error and clears both loading flags, so the retry
                // view can show.
                if (tab.Articles.Count == 0)
                {
                    tab.IsRefreshing = false;
                    tab.IsBusy = false;
                    tab.HasError = true;
                }
            }
            catch (Exception)
            {
                // Any failure, including a failed request, ends in the same state as an empty
                // result.
                tab.IsRefreshing = false;
                tab.IsBusy = false;
                tab.HasError = true;
            }
        }
        //Figure out which article item should be wide and which thin
        private static bool IsWideView(int articlePosition)
        {
            // Position 0 is always wide, and after that only positions divisible by both 2 and 3
            // are wide: 6 and 12 are wide while 3 and 4 are thin.
            if (articlePosition == 0)
            {
                return true;
            }
            else
            {
                if (articlePosition % 2 == 0)
                {
                    if (articlePosition % 3 == 0)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
