/*
 * Shows a paged list of users for one of three tabs (followers, following, blocked) and loads the
 * next page when the last loaded row scrolls into view. LoadUsers fetches a page on a background
 * task, chosen by _currentChoice and _pageNo, drops IDs already shown, and appends the rest on the
 * main thread. Tapping a tab frame calls ReloadPosts, which swaps in a new collection and ID list.
 * Each load compares the collection it captured with the current one, so results from a previous
 * tab are discarded. Tapping a row opens ProfileTabbedPage for that user.
 */
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Users
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyFollowers : ContentPage {
        ObservableCollection<UserFollower> _userFollowers;
        List<Guid> loadedIds;
        /// <summary>
        /// ID of the most recently appended item; when that row appears, the next page is
        /// requested.
        /// </summary>
        Guid _lastId;
        bool _firstLoaded = true;
        /// <summary>
        /// Set when a load returns nothing new; stops paging until ReloadPosts clears it.
        /// </summary>
        bool _noMoreItems;
        /// <summary>
        /// "1" followers, "2" following, "3" blocked, matching the ClassIds given in OnAppearing.
        /// </summary>
        string _currentChoice;
        /// <summary>
        /// Next page to request. The post-increment in LoadUsers sends 1 first and leaves 2 in the
        /// field.
        /// </summary>
        int _pageNo;

        Style labelStyle = (Style)Application.Current.Resources["TopicLabel"];
        Style frameStyle = (Style)Application.Current.Resources["TopicFrame"];
        Style selectedLabelStyle = (Style)Application.Current.Resources["SelectTopicLabel"];
        Style selectedFrameStyle = (Style)Application.Current.Resources["SelectTopicFrame"];

        public MyFollowers()
        {
            try
            {
                InitializeComponent();
                _userFollowers = new ObservableCollection<UserFollower>();
                loadedIds = new List<Guid>();
                lvUsers.ItemsSource = _userFollowers;

                _currentChoice = "1";
                _pageNo = 1;
            }
            catch (Exception ex) { }
        }

        protected override void OnAppearing()
        {

            // OnAppearing runs every time the page is shown, for example after coming back from a
            // profile, so this guard keeps the handler, the tab frames and the first load from
            // being added again.
            if (_firstLoaded)
            {
                _firstLoaded = false;
                Device.BeginInvokeOnMainThread(() =>
                {
                    lvUsers.ItemAppearing += LvUsers_ItemAppearing;
                });

                Device.BeginInvokeOnMainThread(() =>
                {
                    lvUsers.IsRefreshing = true;
                });
                CreateTopicLabel("Follower", "1");
                CreateTopicLabel("Following", "2");
                CreateTopicLabel("Blocked", "3");
                LoadUsers();
            }

        }


        private void LvUsers_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            try
            {
                if (_noMoreItems)
                    return;
                // Only the last appended row triggers a load. The cast assumes every item is a
                // UserFollower.
                if (((UserFollower)e.Item).ID == _lastId)
                {
                    LoadUsers();
                }
            }
            catch (Exception ex) { }
        }
        public void LoadUsers()
        {
            // The collection and ID list are captured now so the task can tell whether a tab
            // switch replaced them while it was running.
            var followers = _userFollowers;
            var ids = loadedIds;
            Task.Run(async () =>
            {
                List<UserFollower> result = new List<UserFollower>();
                // _currentChoice and _pageNo are read when the task runs, not when LoadUsers was
                // called.
                switch (_currentChoice)
                {
                    case "1":
                        result = await ViewModelOperations.UsersOperations.Instance.GetUseFollowers(App.CurrentUserId, _pageNo++);
                        break;
                    case "2":
                        result = await ViewModelOperations.UsersOperations.Instance.GetFollowedUsers(App.CurrentUserId, _pageNo++);
                        break;
                    case "3":

                        result = await ViewModelOperations.UsersOperations.Instance.GetBlockedUsers(App.CurrentUserId, _pageNo++);
                        break;
                }
                // Removes users already shown, using the ID list captured above. A null result
                // stays null.
                result = result?.Where(a => !ids.Contains(a.ID)).ToList();
                Device.BeginInvokeOnMainThread(() =>
                {
                    lvUsers.IsRefreshing = false;
                });

                if (result != null && result.Any())
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // The tab changed after this request started, so the page is dropped.
                        if (followers != _userFollowers)
                            return;
                        for (int i = 0; i < result.Count; i++)
                        {
                            var item = result[i];
                            _userFollowers.Add(item);
                            _lastId = item.ID;
                            loadedIds.Add(item.ID);
                        }
                    });
                }
                else
                {
                    // A null or empty page, including one emptied by the duplicate filter, ends
                    // paging, but only if the tab hasn't changed since the request started.
                    if (followers == _userFollowers)
                        _noMoreItems = true;
                }
            });
        }
        private void CreateTopicLabel(string name, string id)
        {

            // Tab "1" starts styled as selected, matching the initial _currentChoice.
            var label = new Label() { Style = id == "1" ? selectedLabelStyle : labelStyle, Text = name, ClassId = id };
            var frame = new Frame() { Style = id == "1" ? selectedFrameStyle : frameStyle, Content = label, ClassId = id };
            TapGestureRecognizer tap = new TapGestureRecognizer();
            tap.Tapped += new EventHandler((object s, EventArgs e) =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    lvUsers.IsRefreshing = true;
                    ReloadPosts(id);
                });
            });
            frame.GestureRecognizers.Add(tap);
            LayoutUserTopics.Children.Add(frame);
        }
        private void ReloadPosts(string id)
        {
            // All paging state is reset before LoadUsers so the new tab starts at page 1 with no
            // known IDs. Afterwards the frame whose ClassId matches id is restyled as selected and
            // the others as unselected.
            loadedIds = new List<Guid>();
            _userFollowers = new ObservableCollection<UserFollower>();
            lvUsers.ItemsSource = _userFollowers;
            _pageNo = 1;
            _noMoreItems = false;
            _currentChoice = id;
            LoadUsers();
            foreach (var item in LayoutUserTopics.Children)
            {
                if (item.ClassId == id)
                {
                    item.Style = selectedFrameStyle;
                    ((Frame)item).Content.Style = selectedLabelStyle;
                }
                else
                {
                    item.Style = frameStyle;
                    ((Frame)item).Content.Style = labelStyle;
                }
            }
        }
        void OnProfileClicked(object sender, EventArgs e)
        {
            // Assumes the handler is attached to a ViewCell whose BindingContext is the row's
            // user.
            ViewCell viewCell = (ViewCell)sender;
            UserFollower user = viewCell.BindingContext as UserFollower;
            if (user != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // The chosen user's name and ID are stored on App before ProfileTabbedPage is
                    // pushed.
                    App.CurrentTargetedUserName = user.Name;
                    App.CurrentTargetedUserId = user.ID.ToString();
                    Navigation.PushAsync(new ProfileTabbedPage());
                });


            }
        }
        private void SwitchFollowers_Toggled(object sender, ToggledEventArgs e)
        {

        }
    }
}
