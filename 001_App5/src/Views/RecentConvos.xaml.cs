/*
 * Shows the current user's conversations as a paged, scroll-loaded list with two tabs, one for
 * recent chats and one for requests, plus a mode for selecting and deleting several conversations
 * at once. OnAppearing and Reload reset the paging state and call LoadConvos, which fetches one
 * page and appends it to the bound collection. LvConvos_ItemAppearing requests the next page when
 * the last loaded row scrolls into view. The delete button switches between selection mode and
 * deleting the chosen rows, and a successful delete resets and reloads the list. The Requests tab
 * title is refreshed with a pending count from the API.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using SharedModel;
using Splat;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using FFImageLoading;
using FFImageLoading.Work;
using FFImageLoading.Transformations;
using App5.ViewModelOperations;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecentConvos : ContentPage
    {
        /// <summary>
        /// One-based page counter sent to the server. It is set to 1 on every reload and
        /// incremented by scroll paging.
        /// </summary>
        private int _pageNo = 0;
        /// <summary>
        /// ID of the last row appended. When that row appears on screen, it triggers the next page
        /// load.
        /// </summary>
        private Guid _lastItemId;
        /// <summary>
        /// Set once a page comes back null or with no new rows, which stops further scroll paging
        /// until a reload clears it.
        /// </summary>
        private bool _noMore = false;
        /// <summary>
        /// Stays true while a page request is running, so scroll events cannot start a second
        /// overlapping load.
        /// </summary>
        private bool _loading = false;
        private bool _isSelecting = false;
        /// <summary>
        /// IDs already shown, used to drop rows that a later page repeats.
        /// </summary>
        List<Guid> guids;
        private ObservableCollection<sp_GetUserConversations_Result> _items;
        /// <summary>
        /// Selected tab, either subRecent or subRequests. It decides which list LoadConvos asks
        /// for.
        /// </summary>
        private SubcategoryItem _activeCategory;
        public RecentConvos()
        {
            InitializeComponent();
            _activeCategory = subRecent;
        }

        public void LoadConvos(string userId)
        {
            // Set before dispatching, so the guard in LvConvos_ItemAppearing takes effect even
            // before the async work starts.
            _loading = true;
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var result = new List<sp_GetUserConversations_Result>();

                    // The boolean sent to GetConvos is true for the Recent tab and false for
                    // Requests.
                    if (_activeCategory == subRecent)
                    {
                        result = await MessagesOperations.Instance.GetConvos(userId, _pageNo,true);
                    }
                    else
                    {
                        result = await MessagesOperations.Instance.GetConvos(userId, _pageNo,false);
                    }
                    if (result == null)
                    {
                        _noMore = true;
                        lvConvos.IsRefreshing = false;
                    }
                    else
                    {

                        // Removes conversations already in the list. For example, if page 2
                        // returns IDs C and D and C was already loaded from page 1, only D is
                        // kept.
                        result = result.Where(a => !guids.Contains(a.ConvoID)).ToList();
                        // A page with nothing new is treated as the end of the list.
                        if (!result.Any())
                        {
                            _noMore = true;
                            lvConvos.IsRefreshing = false;

                            // The empty-state frame is shown only when the first page itself has
                            // nothing new.
                            if (_pageNo == 1)
                            {
                                FrmEmptyData.IsVisible = true;
                            }
                        }
                        else
                        {
                            foreach (var item in result)
                            {
                                // After the loop this holds the ID of the last appended row, which
                                // is the scroll trigger for the next page.
                                _lastItemId = item.ConvoID;
                                guids.Add(_lastItemId);
                                item.IsSelecting = false;
                                item.AllRowColor = "Transparent";
                                _items.Add(item);
                            }
                            lvConvos.IsRefreshing = false;
                        }
                    }
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    // Runs on success and on failure, so the pull-to-refresh spinner stops and
                    // paging is unblocked.
                    RvContent.IsRefreshing = false;
                    _loading = false;
                }
            });
        }
        private void DeletedSelected()
        {
            Task.Run(async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // Collects the IDs of rows the user ticked in selection mode.
                        var selectedIds = _items.Where(s => s.IsSelected == true).Select(s => s.ConvoID).ToArray();

                        if (selectedIds == null || !selectedIds.Any())
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Select conversations first!", "Ok");
                            return;
                        }
                        else
                        {
                            var replace = await Application.Current.MainPage.DisplayAlert("Warning!", "Are you sure you want to delete selected conversations?", "Yes", "No");

                            if (replace == false)
                            {
                                return;
                            }
                        }

                        // Sends the selected IDs together with the current user's ID parsed as a
                        // Guid.
                        var del = await MessagesOperations.Instance.DeleteConvos(selectedIds, new Guid(App.CurrentUserId));

                        // Leaves selection mode whether or not the delete succeeded.
                        ImgStartDelete.Source = "deleteconvo.png";
                        _isSelecting = false;

                        if (del)
                        {
                            // After a successful delete, the list is rebuilt from page 1 and the
                            // requests count is fetched again.
                            _pageNo = 1;
                            guids.Clear();
                            _items.Clear();
                            _noMore = false;
                            LoadConvos(App.CurrentUserId);
                            UpdateRequestsTitle();
                        }
                        else
                        {
                            await Application.Current.MainPage.DisplayAlert("Error!", "Error occurred, please try again later.", "Ok");
                        }
                    });
                }
                catch (Exception ex)
                {

                }
            });
        }
       
        private void LvConvos_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (_noMore || _loading)
            {
                return;
            }

            var item = e.Item as SharedModel.sp_GetUserConversations_Result;
            // Only the last loaded row triggers paging. For example, with rows A to T loaded, T
            // appearing sets _pageNo from 1 to 2 and loads the next page.
            if (item.ConvoID == _lastItemId)
            {
                _pageNo += 1;
                LoadConvos(App.CurrentUserId);
            }
        }

        private void OnProfileClicked(object sender, EventArgs e)
        {
            var v = (ViewCell)sender;
            var cnvo = v.BindingContext as sp_GetUserConversations_Result;
            if (cnvo == null)
            {
                return;
            }
            // In selection mode a tap toggles the row's checkbox state and icon instead of opening
            // the chat.
            if (_isSelecting)
            {
                if (cnvo.IsSelected)
                {
                    cnvo.IsSelected = false;
                    cnvo.ImgSelect = "notselected.png";
                }
                else
                {
                    cnvo.IsSelected = true;
                    cnvo.ImgSelect = "selected.png";
                }
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    // Opens the chat with the other participant. If the current user is
                    // FirstUserID, the chat opens with SecondUserID, and otherwise with
                    // FirstUserID. The ID is lowercased to match Guid.ToString output.
                    if (App.CurrentUserId.ToLower() == cnvo.FirstUserID.ToString())
                    {
                        await App.OpenChatPage(cnvo.SecondUserID, cnvo.UserName.Trim());
                    }
                    else
                    {
                        await App.OpenChatPage(cnvo.FirstUserID, cnvo.UserName.Trim());
                    }

                });
            }
        }
        /// <summary>
        /// Clears selection mode, paging state and loaded rows, then loads page 1 on the main
        /// thread.
        /// </summary>
        public void Reload()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ImgStartDelete.Source = "deleteconvo.png";
                _isSelecting = false;
                _pageNo = 1;
                guids.Clear();
                _items.Clear();
                _noMore = false;
                LoadConvos(App.CurrentUserId);
            });
        }
        /// <summary>
        /// The first tap enters selection mode and the second tap deletes whatever is selected.
        /// </summary>
        private void DeleteTap_Tapped(object sender, EventArgs e)
        {
            if (_isSelecting)
            {
                DeletedSelected();
            }
            else
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _isSelecting = true;
                    ImgStartDelete.Source = "acceptdelete.png";
                    // Shows a selection marker on every row and clears any earlier choice.
                    foreach (var item in _items)
                    {
                        item.ImgSelect = "notselected.png";
                        item.IsSelected = false;
                        item.IsSelecting = _isSelecting;
                    }
                });
            }
        }

        protected override void OnAppearing()
        {
            FrmEmptyData.IsVisible = false;
            PagesInstances.CurrentPage = this;
            // The list and seen-ID set are recreated each time the page appears, and the ListView
            // is rebound to the new collection.
            guids = new List<Guid>();
            _items = new ObservableCollection<sp_GetUserConversations_Result>();
            lvConvos.ItemsSource = _items;
            _pageNo = 1;
            lvConvos.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;

                Task.Delay(200);

                var x = sender as ListView;
                if (x != null)
                {
                    // Clears the selection so a tapped row does not stay highlighted and can be
                    // tapped again.
                    x.SelectedItem = null;
                }

            };
            // Removing the handler before adding it keeps one ItemAppearing subscription across
            // repeated appearances.
            lvConvos.ItemAppearing -= LvConvos_ItemAppearing;
            lvConvos.ItemAppearing += LvConvos_ItemAppearing;
            Reload();
            UpdateRequestsTitle();
        }
        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
            base.OnDisappearing();
        }

        /// <summary>
        /// Leaves selection mode and resets every row's selection. It returns true only if
        /// selection mode was active, and false if there was nothing to cancel.
        /// </summary>
        public bool DeselectAll()
        {
            if (_isSelecting)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    _isSelecting = false;
                    ImgStartDelete.Source = "deleteconvo.png";
                    foreach (var item in _items)
                    {
                        item.ImgSelect = "notselected.png";
                        item.IsSelected = false;
                        item.IsSelecting = _isSelecting;
                    }
                });
                return true;
            }
            return false;
        }



        /// <summary>
        /// Pull-to-refresh handler. Tab switches also reach it by setting RvContent.IsRefreshing,
        /// so it reloads the list for the tab selected at that moment.
        /// </summary>
        private void RvContent_Refreshing(object sender, EventArgs e)
        {
            FrmEmptyData.IsVisible = false;
            PagesInstances.CurrentPage = this;
            Reload();
        }

        private void subRecent_ItemTapped(string title, string code)
        {
            // Deactivates the previous tab and then starts a refresh, which reloads the list with
            // the Recent flag.
            _activeCategory.IsActive = false;
            subRecent.IsActive = true;
            _activeCategory = subRecent;
            RvContent.IsRefreshing = true;
        }

        private void subRequests_ItemTapped(string title, string code)
        {
            // Same as the Recent tab, but LoadConvos will then request the Requests list.
            _activeCategory.IsActive = false;
            subRequests.IsActive = true;
            _activeCategory = subRequests;
            RvContent.IsRefreshing = true;
        }

        public void UpdateRequestsTitle()
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Asks the API for the number of pending chat requests addressed to the
                    // current user. For example, a count of 3 gives the title "Requests (3)" and a
                    // count of 0 gives "Requests".
                    var count = await LanberaApiClient.Instance.GetRequest<int>("Messages/GetChatRequests?userToId=" + App.CurrentUserId);

                    // Failures are ignored.
                    subRequests.Title = count > 0 ? $"Requests ({count})" : "Requests";
                }
                catch
                {

                }
            });
        }
    }
}
