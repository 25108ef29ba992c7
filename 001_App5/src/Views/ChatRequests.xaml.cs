/*
 * A Xamarin.Forms page that lists the current user's conversations a page at a time, opens a chat
 * when an entry is tapped, and offers a selection mode for deleting several conversations at once.
 * Each appearance calls Reload, which resets the paging state and starts LoadConvos. After that,
 * ItemAppearing asks for the next page once the last appended row scrolls into view. LoadConvos
 * drops conversations already held in guids before appending the rest to _items. Every delete path
 * resets the same paging fields and reloads from page one, and DeleteTap_Tapped with DeselectAll
 * switch the selection mode on and off.
 */
using App5.ViewModelOperations;
using Microsoft.AppCenter.Crashes;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatRequests : ContentPage
    {
        int _pageNo;
        /// <summary>
        /// ID of the last conversation appended; when that row appears, the next page is requested.
        /// </summary>
        Guid _lastItemId;
        /// <summary>
        /// Set once a fetch returns null or nothing new, and stops further paging until a reset
        /// clears it.
        /// </summary>
        bool _noMore;
        bool _loading;
        /// <summary>
        /// Generation counter for loads: each LoadConvos call takes the next value, and a finishing
        /// load only acts if its value is still current.
        /// </summary>
        int _loadGen;
        ObservableCollection<sp_GetUserConversations_Result> _items;
        bool _isSelecting = false;
        /// <summary>
        /// IDs of every conversation shown so far, used to skip duplicates that appear again on
        /// later pages.
        /// </summary>
        List<Guid> guids;

        public ChatRequests()
        {
            InitializeComponent();
            guids = new List<Guid>();

            _items = new ObservableCollection<sp_GetUserConversations_Result>();
            lvConvos.ItemsSource = _items;
            _pageNo = 1;

            MessagingCenter.Subscribe<AppShell, string>(this, "Hi", async (sender, arg) =>
            {
            });

            // Tapping a row only clears the ListView selection; opening a chat is handled by
            // OnProfileClicked.
            lvConvos.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;

                Task.Delay(200);
                if (sender is ListView mView)
                {
                    mView.SelectedItem = null;
                }
            };

            lvConvos.ItemAppearing += LvConvos_ItemAppearing;
        }

        /// <summary>
        /// Paging trigger: if page 1 returns 20 rows, _lastItemId is the 20th, and when that row
        /// appears _pageNo becomes 2 and the next page is fetched.
        /// </summary>
        private void LvConvos_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (_noMore || _loading)
                return;

            var lastElem = (sp_GetUserConversations_Result)e.Item;
            if (lastElem.ConvoID == _lastItemId)
            {
                _pageNo++;
                LoadConvos(App.CurrentUserId);
            }
        }

        /// <summary>
        /// Fetches page _pageNo on the main thread and appends only unseen conversations. If load A
        /// takes gen 1 and a reset then starts load B with gen 2, A's result is dropped when it
        /// returns. A's finally block also leaves _loading alone, so only B clears it.
        /// </summary>
        private void LoadConvos(string userId)
        {
            var gen = ++_loadGen;
            _loading = true;
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    lvConvos.IsRefreshing = true;

                    var convos = await MessagesOperations.Instance.GetConvos(userId, _pageNo, false);
                    // A newer load has started since this one, so its result is discarded; finally
                    // still runs on this return.
                    if (gen != _loadGen)
                        return;
                    if (convos == null)
                    {
                        _noMore = true;

                        // The empty-state frame replaces the list only when nothing at all has
                        // been loaded, not when a later page is merely empty.
                        if (!guids.Any())
                        {
                            lvConvos.IsVisible = false;
                            FrmEmptyData.IsVisible = true;
                        }
                        lvConvos.IsRefreshing = false;
                        return;
                    }
                    // Removes overlap with earlier pages; if every returned item was already
                    // shown, paging is treated as finished.
                    convos = convos.Where(a => !guids.Contains(a.ConvoID)).ToList();
                    if (!convos.Any())
                    {
                        _noMore = true;

                        if (!guids.Any())
                        {
                            lvConvos.IsVisible = false;
                            FrmEmptyData.IsVisible = true;
                        }
                        lvConvos.IsRefreshing = false;
                        return;
                    }
                    foreach (var convo in convos)
                    {
                        // Ends up holding the last new item, which becomes the next paging
                        // trigger.
                        _lastItemId = convo.ConvoID;

                        guids.Add(_lastItemId);
                        _items.Add(convo);
                    }
                    lvConvos.IsVisible = true;
                    FrmEmptyData.IsVisible = false;
                    lvConvos.IsRefreshing = false;
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
                finally
                {
                    if (gen == _loadGen)
                        _loading = false;
                }
            });
        }

        /// <summary>
        /// In selection mode a tap toggles the row's checked flag and image. Otherwise it opens a
        /// chat with the other participant: Guid.ToString gives lowercase text, so the user ID is
        /// lowercased before comparing, and if the current user is FirstUserID the chat opens with
        /// SecondUserID.
        /// </summary>
        private void OnProfileClicked(object sender, EventArgs e)
        {
            var cell = (ViewCell)sender;
            if (cell.BindingContext is sp_GetUserConversations_Result data)
            {
                if (_isSelecting)
                {
                    if (data.IsSelected)
                    {
                        data.IsSelected = false;
                        data.ImgSelect = "notselected.png";
                    }
                    else
                    {
                        data.IsSelected = true;
                        data.ImgSelect = "selected.png";
                    }
                    return;
                }
                Device.BeginInvokeOnMainThread(async () =>
                {
                    if (App.CurrentUserId.ToLower() == data.FirstUserID.ToString())
                    {
                        await App.OpenChatPage(data.SecondUserID, data.UserName.Trim(), true);
                    }
                    else
                    {
                        await App.OpenChatPage(data.FirstUserID, data.UserName.Trim(), true);
                    }
                });
            }
        }

        /// <summary>
        /// Leaves selection mode and clears all paging state, including guids, so LoadConvos starts
        /// again from page 1.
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
        /// The gesture's CommandParameter carries the conversation ID to delete.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var id = (((TappedEventArgs)e).Parameter).ToString();
            DeleteConvoRequest(id);
        }

        /// <summary>
        /// Deletes one conversation off the UI thread; the reload on success and the failure alert
        /// are both sent back to the main thread.
        /// </summary>
        private void DeleteConvoRequest(string convoId)
        {
            Task.Run(async () =>
            {
                try
                {
                    var response = await UsersOperations.Instance.DeleteConversationByID(convoId, App.CurrentUserId);
                    if (response)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _pageNo = 1;
                            guids.Clear();
                            _items.Clear();
                            _noMore = false;
                            lvConvos.IsRefreshing = true;
                            LoadConvos(App.CurrentUserId);
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () => await Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error!", "Process failed please try again ", "OK"));
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });
        }

        /// <summary>
        /// Collects the checked conversations, asks for confirmation, then deletes them in one
        /// call. Selection mode ends whatever the result, and only a successful delete triggers a
        /// full reload from page 1.
        /// </summary>
        async void DeleteSelectedMessages()
        {
            var selectedIds = _items.Where(a => a.IsSelected).Select(a => a.ConvoID).ToArray();
            if (selectedIds == null || !selectedIds.Any())
            {
                await Application.Current.MainPage.DisplayAlert("Error!", "Select conversations first!", "Ok");
                return;
            }

            var x = await Application.Current.MainPage.DisplayAlert("Warning!", "Are you sure you want to delete selected conversations?", "Yes", "No");
            if (!x)
            {
                return;
            }

            var response = await MessagesOperations.Instance.DeleteConvos(selectedIds, new Guid(App.CurrentUserId));
            ImgStartDelete.Source = "deleteconvo.png";
            _isSelecting = false;
            if (response)
            {
                _pageNo = 1;
                guids.Clear();
                _items.Clear();
                _noMore = false;
                LoadConvos(App.CurrentUserId);
            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Error!", "Error occurred, please try again later.", "Ok");
            }
        }

        private void BackToConvs_Tapped(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The first tap enters selection mode and clears every row's check; a second tap while
        /// selecting starts deleting the checked rows.
        /// </summary>
        private void DeleteTap_Tapped(object sender, EventArgs e)
        {
            if (_isSelecting)
            {
                DeletedSelected();
                return;
            }
            Device.BeginInvokeOnMainThread(() =>
            {
                _isSelecting = true;
                ImgStartDelete.Source = "acceptdelete.png";
                foreach (var item in _items)
                {
                    item.ImgSelect = "notselected.png";
                    item.IsSelected = false;
                    item.IsSelecting = _isSelecting;
                }
            });
        }

        /// <summary>
        /// Queues DeleteSelectedMessages on the main thread from a background task, since it shows
        /// alerts and changes the page.
        /// </summary>
        private void DeletedSelected()
        {
            Task.Run(async () =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(DeleteSelectedMessages);
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                }
            });
        }

        /// <summary>
        /// Registers this page in PagesInstances and reloads the list each time it becomes visible.
        /// </summary>
        protected override void OnAppearing()
        {
            PagesInstances.CurrentPage = this;
            Reload();
        }

        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
            base.OnDisappearing();
        }

        /// <summary>
        /// Returns true and queues leaving selection mode if it was active, so callers can tell
        /// whether the call did anything; otherwise returns false and changes nothing.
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
            else
            {
                return false;
            }
        }
    }
}
