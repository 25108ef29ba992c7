/*
 * Shows a paged list of users from a search endpoint, filtered by gender and photo switches,
 * category tabs and a popup that supplies age, sex and location. Every search goes through
 * LoadUsers, which posts the app-wide App.CurrentSearchFilters object and appends new results. The
 * last kept item's LastActiveTime becomes the cursor for the next page. Filter changes and tab
 * switches first clear the loaded ids, the list, noMore and the cursor, so the next request starts
 * from the top. The _isloading flag keeps the switches and infinite scroll from starting
 * overlapping loads, and noMore stops scrolling once a page adds nothing.
 */
using App5.CustomControls;
using App5.Views.Popups;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchUsersV2 : ContentPage
    {
        /// <summary>
        /// Bound to LvUsers in the constructor, so adding to or clearing this collection updates
        /// the list view directly.
        /// </summary>
        ObservableCollection<SearchUsersThreeOptions_Result> _usersDataSource;
        /// <summary>
        /// Set once a request yields no new users. The scroll threshold handler checks it, and
        /// every restart of the search resets it.
        /// </summary>
        bool noMore = false;
        /// <summary>
        /// UserNo values already shown, used to drop users that a later page returns again.
        /// </summary>
        List<int> _loadedIds;
        /// <summary>
        /// Created once and reused, so its single AslIsSelected subscription stays attached every
        /// time the popup is pushed.
        /// </summary>
        UserAslPopup createAslPage;
        /// <summary>
        /// The highlighted category tab. SearchOptionTapped clears its IsActive before another tab
        /// is activated.
        /// </summary>
        SubcategoryItemWithIcon currentOption;

        public SearchUsersV2()
        {
            try
            {
                InitializeComponent();
                createAslPage = new UserAslPopup();
                createAslPage.AslIsSelected += CreateAslPage_AslIsSelected;
                // The All tab is the starting selection, which matches the UtcLatest search type
                // set below.
                currentOption = CategAll;

                // The filters object is shared app-wide, so each field this page uses is reset
                // here rather than kept from an earlier visit. A null LastActiveTime requests the
                // first page.
                App.CurrentSearchFilters.LastActiveTime = null;
                App.CurrentSearchFilters.WithPic = false;
                App.CurrentSearchFilters.SearchType = SearchType.UtcLatest;
                App.CurrentSearchFilters.SearchId = null;
                App.CurrentSearchFilters.Age = null;
                App.CurrentSearchFilters.Location = default;
                App.CurrentSearchFilters.OnlyMale = false;
                App.CurrentSearchFilters.OnlyFemale = false;

                _loadedIds = new List<int>();
                _usersDataSource = new ObservableCollection<SearchUsersThreeOptions_Result>();
                LvUsers.ItemsSource = _usersDataSource;

                // The first search starts at construction. _isloading starts true, so switch
                // events fired before this load finishes do not start another.
                LoadUsers();
            }
            catch { }
        }//end constructor

        /// <summary>
        /// Runs on the main thread because it updates controls and the bound collection. It sets
        /// the three busy flags before awaiting the request and clears them on success or
        /// exception, so a failed request does not leave the switches and scrolling locked.
        /// </summary>
        public void LoadUsers(bool loadingMore = false)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {   
                    this._isloading = true;
                    RvContent.IsRefreshing = true;
                    _requestPending = true;

                    // Posts the current filters. When LastActiveTime is set, the request continues
                    // from the previous page's cursor.
                    List<SearchUsersThreeOptions_Result> response = await App5.ViewModelOperations.LanberaApiClient.Instance.PostRequest<SearchFilters, List<SearchUsersThreeOptions_Result>>("users/SearchV3", App.CurrentSearchFilters, false);
                    // A page made up only of users already shown becomes empty here, so it counts
                    // as the end of the results.
                    response = response.Where(a => !_loadedIds.Contains(a.UserNo)).ToList();
                    
                    // The cursor comes from the last user kept after de-duplication.
                    if (response.Any())
                        App.CurrentSearchFilters.LastActiveTime = response[response.Count - 1].LastActiveTime;
                    else
                    {
                        // The empty message appears only when the very first page returns nothing.
                        // For example, with 20 users already loaded, an empty next page only sets
                        // noMore and LytEmpty stays hidden.
                        if (noMore == false && !this._usersDataSource.Any())
                        {
                            // The message text depends on whether the Interests tab is active.
                            if (CategInterests.IsActive)
                            {
                                this.LblEmpty.Text = "Update your interests to find users with common interests.";
                            }
                            else
                            {
                                this.LblEmpty.Text = "No results found for your search criteria";
                            }
                            LytEmpty.IsVisible = true;
                        }

                        noMore = true;
                    }

                    foreach (var user in response)
                    {
                        // A missing or non-positive age, a blank gender or a blank country is
                        // shown as "--". Example: Age 0, Gender " M ", UserCountry null gives
                        // "--", "M" and "--".
                        user.AgeStr = (user.Age == null || user.Age <= 0) ? "--" : user.Age.ToString();
                        user.Gender = string.IsNullOrWhiteSpace(user.Gender) ? "--" : user.Gender.Trim();
                        user.UserCountry = string.IsNullOrWhiteSpace(user.UserCountry) ? "--" : user.UserCountry.Trim();

                        // A user missing all three values is drawn dimmed at 0.7 opacity.
                        if (user.AgeStr == "--" && user.Gender == "--" && user.UserCountry == "--")
                        {
                            user.ItemOpacity = 0.7f;
                        }
                        else
                        {
                            user.ItemOpacity = 1;
                        }

                        // Exact text match on the value from the server; any other text gets the
                        // grey colour.
                        if (user.LastActive == "Active Now")
                            user.TimeColor = "#158467";
                        else
                            user.TimeColor = "#bfbfbf";

                        // Recording the id as each user is added keeps the duplicate filter in
                        // step with the list.
                        _loadedIds.Add(user.UserNo);
                        _usersDataSource.Add(user);
                    }//end foreach

                    _requestPending = false;
                    RvContent.IsRefreshing = false;
                    _isloading = false;

                }
                catch (Exception)
                {
                    // On failure the cursor and noMore keep their values, so the next scroll
                    // threshold requests the same page again.
                    _requestPending = false;
                    RvContent.IsRefreshing = false;
                    _isloading = false;
                }

            });
        }

        /// <summary>
        /// Clears ids, cursor, noMore and the list before reloading with the already-updated shared
        /// filters, so old results do not mix with new ones.
        /// </summary>
        private void FiltersPopup_FiltersHasUpdated(SearchFilters selectedFilters)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _loadedIds.Clear();
                App.CurrentSearchFilters.LastActiveTime = null;
                noMore = false;
                _usersDataSource.Clear();
                LoadUsers();
            });
        }//end

        bool firstLoad = true;
        /// <summary>
        /// Shows an interstitial ad only on the first appearance, tracked by firstLoad.
        /// </summary>
        protected override void OnAppearing()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (firstLoad)
                {
                    firstLoad = false;
                    DependencyService.Get<IAdInterstitial>().ShowFullPageAd();
                }
            });
        }

        /// <summary>
        /// Starts true so switch events raised during setup do not start a second search. LoadUsers
        /// clears it when its request ends.
        /// </summary>
        bool _isloading = true;

        /// <summary>
        /// True while a users/SearchV3 request started by LoadUsers has not yet returned.
        /// </summary>
        bool _requestPending = false;

        /// <summary>
        /// Females and Males exclude each other: turning one on turns the other off, which raises
        /// the other switch's Toggled event. This handler sets _isloading before reloading, so that
        /// second event finds it set and does not reload again.
        /// </summary>
        private void CBoxFemales_Toggled(object sender, ToggledEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (cBoxFemales.IsToggled)
                {
                    cBoxMales.IsToggled = false;
                }

                // All three values are read back from the switches, so the shared filters match
                // the UI whichever switch changed.
                if (_isloading == false)
                {
                    _isloading = true;
                    App.CurrentSearchFilters.OnlyFemale = cBoxFemales.IsToggled;
                    App.CurrentSearchFilters.OnlyMale = cBoxMales.IsToggled;
                    App.CurrentSearchFilters.WithPic = cBoxWithPic.IsToggled;

                    FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
                }
            });
        }

        private void CBoxMales_Toggled(object sender, ToggledEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (cBoxMales.IsToggled)
                {
                    cBoxFemales.IsToggled = false;
                }

                if (_isloading == false)
                {
                    _isloading = true;
                    App.CurrentSearchFilters.OnlyFemale = cBoxFemales.IsToggled;
                    App.CurrentSearchFilters.OnlyMale = cBoxMales.IsToggled;
                    App.CurrentSearchFilters.WithPic = cBoxWithPic.IsToggled;

                    FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
                }
            });
        }

        /// <summary>
        /// The photo switch has no partner to turn off. Otherwise it follows the same reload path.
        /// </summary>
        private void CBoxHasPic_Toggled(object sender, ToggledEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (_isloading == false)
                {
                    _isloading = true;
                    App.CurrentSearchFilters.OnlyFemale = cBoxFemales.IsToggled;
                    App.CurrentSearchFilters.OnlyMale = cBoxMales.IsToggled;
                    App.CurrentSearchFilters.WithPic = cBoxWithPic.IsToggled;

                    FiltersPopup_FiltersHasUpdated(App.CurrentSearchFilters);
                }
            });
        }

        /// <summary>
        /// Handles taps on images and labels in list items. The tap's command parameter picks the
        /// action, and the tapped view's ClassId carries the user's ID.
        /// </summary>
        void PostTapped(object sender, EventArgs args)
        {
            try
            {
                TappedEventArgs eventArgs = args as TappedEventArgs;
                View senderView;
                // This is an exact type check. A subclass of CachedImage goes to the Label cast,
                // and any view that is not a Label yields null and returns.
                if (sender.GetType() == typeof(FFImageLoading.Forms.CachedImage))
                    senderView = sender as FFImageLoading.Forms.CachedImage;
                else
                    senderView = sender as Label;

                if (senderView == null)
                    return;

                switch (eventArgs.Parameter.ToString())
                {
                    case "ViewPhoto":
                        if (!string.IsNullOrEmpty(senderView.ClassId))
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                            });
                        }
                        break;

                    case "ViewProfile":
                        // ClassId must parse as a Guid. A null or malformed value throws, and the
                        // exception is caught and logged below.
                        var item = _usersDataSource.FirstOrDefault(a => a.ID == new Guid(senderView.ClassId));

                        if (item != null)
                            Device.BeginInvokeOnMainThread(async () =>
                            {
                                await App.OpenUserProfile(item.Name, item.ID.ToString());
                            });
                        break;
                }

            }
            catch (Exception ex)
            {
                // Exceptions only go to debug output; the tap then has no effect.
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        /// <summary>
        /// Infinite scroll, raised near the end of the list. It is skipped while a load runs or
        /// after a page that added nothing.
        /// </summary>
        private void LvUsers_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            if (_isloading == true || noMore == true) return;

            _isloading = true;
            LoadUsers(true);
        }

        string _selectedCode;
        /// <summary>
        /// Switches category tabs. A tap is ignored while the refresh spinner is showing, which
        /// covers a LoadUsers call in progress.
        /// </summary>
        void SearchOptionTapped(string title, string code)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (RvContent.IsRefreshing) return;

                _selectedCode = code;
                LytEmpty.IsVisible = false;

                if (currentOption != null)
                    currentOption.IsActive = false;

                // Each list case clears ids, list and noMore, then resets the cursor, SearchId and
                // Age. It swaps the item template and reloads. Gender and photo filters carry over
                // from the switches.
                switch (code)
                {
                    case "All":
                        CategAll.IsActive = true;
                        currentOption = CategAll;
                        _loadedIds.Clear();
                        _usersDataSource.Clear();
                        noMore = false;
                        _isloading = true;
                        LvUsers.ItemTemplate = new DataTemplate(() =>
                        {
                            return new UserContentView();
                        });

                        App.CurrentSearchFilters.SearchType = SearchType.UtcLatest;
                        App.CurrentSearchFilters.SearchId = null;
                        App.CurrentSearchFilters.Age = null;
                        App.CurrentSearchFilters.LastActiveTime = null;
                        LoadUsers();
                        break;
                    // Asl does not load here. It clears the list and opens the popup, and the
                    // search runs only when the popup raises AslIsSelected, whose handler sets the
                    // filters.
                    case "Asl":
                        try
                        {
                            _loadedIds.Clear();
                            _usersDataSource.Clear();
                            noMore = false;
                            _isloading = true;

                            // CategAsl is activated only after the push completes. If the push
                            // throws, it is not activated, and currentOption still points to the
                            // earlier tab, which was already set inactive above.
                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(createAslPage, true);
                            CategAsl.IsActive = true;
                            currentOption = CategAsl;
                            LvUsers.ItemTemplate = new DataTemplate(() =>
                            {
                                return new UserContentView();
                            });
                        }
                        catch { }

                        break;
                    case "Interests":
                        _loadedIds.Clear();
                        _usersDataSource.Clear();
                        noMore = false;
                        App.CurrentSearchFilters.SearchType = SearchType.Interests;
                        App.CurrentSearchFilters.LastActiveTime = null;
                        App.CurrentSearchFilters.SearchId = null;
                        App.CurrentSearchFilters.Age = null;
                        _usersDataSource.Clear();
                        CategInterests.IsActive = true;
                        currentOption = CategInterests;
                        LvUsers.ItemTemplate = new DataTemplate(() =>
                        {
                            return new UserContentViewInterests();
                        });

                        LoadUsers();
                        // After starting the load, Interests and Social also show an interstitial
                        // ad.
                        DependencyService.Get<IAdInterstitial>().ShowFullPageAd();
                        break;
                    case "Social":
                        _loadedIds.Clear();
                        _usersDataSource.Clear();
                        noMore = false;
                        App.CurrentSearchFilters.SearchType = SearchType.WithSocial;
                        App.CurrentSearchFilters.LastActiveTime = null;
                        App.CurrentSearchFilters.SearchId = null;
                        App.CurrentSearchFilters.Age = null;
                        _usersDataSource.Clear();
                        CategSocial.IsActive = true;
                        currentOption = CategSocial;
                        LvUsers.ItemTemplate = new DataTemplate(() =>
                        {
                            return new UserContentViewSocial();
                        });

                        LoadUsers();
                        DependencyService.Get<IAdInterstitial>().ShowFullPageAd();
                        break;
                    case "Top":
                        _loadedIds.Clear();
                        _usersDataSource.Clear();
                        noMore = false;
                        App.CurrentSearchFilters.SearchType = SearchType.Top;
                        App.CurrentSearchFilters.LastActiveTime = null;
                        App.CurrentSearchFilters.SearchId = null;
                        App.CurrentSearchFilters.Age = null;
                        CategTop.IsActive = true;
                        currentOption = CategTop;
                        LvUsers.ItemTemplate = new DataTemplate(() =>
                        {
                            return new UserContentViewTop();
                        });
                        LoadUsers();
                        break;
                    // OfDay only opens a popup. The list and filters stay as they were, but the
                    // previous tab has already been marked inactive above.
                    case "OfDay":
                        try
                        {
                            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new UserOfDayPage(), true);
                        }
                        catch
                        {

                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Only the "Asl" selection is handled: it clears the list and reopens the same popup as
        /// SearchOptionTapped. Any other selected code does nothing.
        /// </summary>
        private void WatchAVideo_VideoWatched(bool isWatched)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                switch (_selectedCode)
                {
                    case "Asl":
                        try
                        {
                            _loadedIds.Clear();
                            _usersDataSource.Clear();
                            noMore = false;
                            _isloading = true;

                            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(createAslPage, true);
                            CategAsl.IsActive = true;
                            currentOption = CategAsl;
                        }
                        catch { }
                        break;
                }
            });
        }

        /// <summary>
        /// Copies the popup's choices into the shared filters and loads from the first page.
        /// Asl_Sex true means males only and false means females only. For example, a null Asl_Sex
        /// leaves both OnlyMale and OnlyFemale false.
        /// </summary>
        private void CreateAslPage_AslIsSelected(UserHmu userHmu)
        {
            App.CurrentSearchFilters.SearchType = SearchType.UtcLatest;
            App.CurrentSearchFilters.LastActiveTime = null;
            App.CurrentSearchFilters.Age = userHmu.Asl_Age;
            App.CurrentSearchFilters.OnlyMale = userHmu.Asl_Sex == true;
            App.CurrentSearchFilters.OnlyFemale = userHmu.Asl_Sex == false;
            App.CurrentSearchFilters.Location = userHmu.Asl_Location;

            LoadUsers();

        }

        private void RvContent_Refreshing(object sender, EventArgs e)
        {
            // Pulling down does not reload. It cancels the spinner unless a request is still
            // running. The spinner is otherwise driven by LoadUsers.
            RvContent.IsRefreshing = _requestPending;
        }
    }//end partial class
}
