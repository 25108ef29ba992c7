/*
 * Shows the current user's conversations as a list that loads page by page. LoadConvos fetches one
 * page on a background task, drops conversations already in guids, and appends the rest to the
 * bound _items collection on the main thread, recording the last ConvoID. When that item scrolls
 * into view, the next page is requested, unless a load is running or an earlier page came back
 * null or empty. Returning from a chat, or a successful delete, clears the page number, the seen
 * ids and the items, then reloads from page one.
 */
using App5.ViewModelOperations;
using SharedModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views.Chat
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatRequests : RightNowContentPage
    {
        /// <summary>
        /// One-based page index passed to GetConvos; it only moves forward when the last loaded
        /// item appears, and resets to 1 on a reload.
        /// </summary>
        int _pageNo;
        /// <summary>
        /// ConvoID of the item appended last; that item appearing on screen is what triggers the
        /// next page.
        /// </summary>
        Guid _lastItemId;
        /// <summary>
        /// Set when a page comes back null or holds only conversations already shown; it blocks
        /// further paging until a reset clears it.
        /// </summary>
        bool _noMore;
        bool _loading;
        /// <summary>
        /// ConvoIDs already added to _items, used to drop repeats across pages and to decide
        /// whether the empty-state frame should be shown.
        /// </summary>
        List<Guid> guids;
        System.Collections.ObjectModel.ObservableCollection<sp_GetUserConversations_Result> _items;
        public ChatRequests()
        {
            InitializeComponent();
            guids = new List<Guid>();
            NavigationPage.SetHasNavigationBar(this, false);
            _items = new System.Collections.ObjectModel.ObservableCollection<sp_GetUserConversations_Result>();
            lvConvos.ItemsSource = _items;
            BackgroundColor = Color.FromRgb(236, 234, 242); //Like -> GAINSBORO-ish
            _pageNo = 1;
            LoadConvos(RightNowContentPage.UserID);
            lvConvos.ItemTapped += (sender, e) =>
            {
                if (e.Item == null) return;

                Task.Delay(200);
                var tv = sender as ListView;
                if (tv != null)
                    tv.SelectedItem = null;
            };

            lvConvos.ItemAppearing += LvConvos_ItemAppearing;
        }

        private void LvConvos_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (_noMore || _loading)
                return;

            // Example: page 1 yields A, B, C, so _lastItemId is C; when C appears, _pageNo becomes
            // 2 and page 2 is fetched.
            if (((sp_GetUserConversations_Result)e.Item).ConvoID == _lastItemId)
            {
                _pageNo++;
                LoadConvos(RightNowContentPage.UserID);
            }
        }

        protected override void OnAppearing()
        {
        }

        protected override void OnDisappearing()
        {
        }

        protected override bool OnBackButtonPressed()
        {
            if (Navigation.NavigationStack.Any())
            {
                Navigation.PopAsync();
                return true;
            }
            {
                return true;
            }

        }

        private void LoadConvos(string userId)
        {
            // The flag is raised before Task.Run starts the work, so an ItemAppearing event that
            // fires in between already sees a load in progress.
            _loading = true;
            Task.Run(async () =>
            {
                try
                {
                    List<sp_GetUserConversations_Result> _tempItems = await MessagesOperations.Instance.GetConvos(userId, _pageNo, false);
                    // The refresh indicator is cleared whatever the page turns out to contain.
                    Device.BeginInvokeOnMainThread(() => { lvConvos.IsRefreshing = false; });
                    if (_tempItems == null)
                    {
                        _noMore = true;
                        // The empty-state frame replaces the list only when nothing has been
                        // loaded yet; an empty later page leaves the current list visible.
                        if (!guids.Any())
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                lvConvos.IsVisible = false;
                                FrmEmptyData.IsVisible = true;
                            });
                        return;
                    }
                    // Example: if page 1 held A and B and page 2 returns B and D, only D is kept.
                    _tempItems = _tempItems.Where(a => !guids.Contains(a.ConvoID)).ToList();

                    if (!_tempItems.Any())
                    {
                        _noMore = true;
                        if (!guids.Any())
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                lvConvos.IsVisible = false;
                                FrmEmptyData.IsVisible = true;
                            });
                        return;
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Items are added in page order, so the final item of the page ends up as
                        // _lastItemId.
                        foreach (sp_GetUserConversations_Result item in _tempItems)
                        {
                            _lastItemId = item.ConvoID;
                            guids.Add(_lastItemId);
                            _items.Add(item);
                        }
                        lvConvos.IsVisible = true;
                        FrmEmptyData.IsVisible = false;
                    });
                }
                catch (Exception ex)
                {

                }
                finally
                {
                    _loading = false;
                }
            });
        }


        private void OnProfileClicked(object sender, EventArgs e)
        {
            // The cast requires that the handler be attached to a ViewCell; the bound row supplies
            // the conversation.
            ViewCell sen = (ViewCell)sender;
            sp_GetUserConversations_Result userObject = sen.BindingContext as sp_GetUserConversations_Result;
            if (userObject != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    App.CurrentTargetedUserName = userObject.UserName.Trim();
                    App.CurrentConversationId = userObject.ConvoID.ToString();
                    App.CurrentTargetedUserImg = userObject.UserImg;
                    // The current user's id is lowercased to match the Guid's string form;
                    // whichever participant is not the current user becomes the chat target.
                    if (App.CurrentUserId.ToLower() == userObject.FirstUserID.ToString())
                        App.CurrentTargetedUserId = userObject.SecondUserID.ToString();
                    else
                        App.CurrentTargetedUserId = userObject.FirstUserID.ToString();
                    ChatPage chatPage = new ChatPage();
                    // The subscription makes closing the chat page reload the list from page one.
                    chatPage.Disappearing += Chatpage_Disappearing;
                    Navigation.PushModalAsync(chatPage);
                });
            }
        }

        private void Chatpage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                _pageNo = 1;
                guids.Clear();
                _items.Clear();
                _noMore = false;
                LoadConvos(RightNowContentPage.UserID);
            });
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // The tap parameter carries the conversation id to delete.
            string convoId = ((e as TappedEventArgs).Parameter).ToString();
            DeleteConvoRequest(convoId);
        }

        private void DeleteConvoRequest(string convoId)
        {
            Task.Run(async () =>
            {
                try
                {
                    // On success the list is reset and reloaded; IsRefreshing shows the indicator
                    // until LoadConvos clears it once the first page returns.
                    if (await UsersOperations.Instance.DeleteConversationByID(convoId, App.CurrentUserId))
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            _pageNo = 1;
                            guids.Clear();
                            _items.Clear();
                            _noMore = false;
                            lvConvos.IsRefreshing = true;
                            LoadConvos(RightNowContentPage.UserID);
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(async () =>
                        {
                            // When the delete reports failure, the list is left unchanged and the
                            // user is asked to retry.
                            await DisplayAlert("Error!", "Process failed please try again ", "OK");
                        });
                    }

                }
                catch (Exception ex)
                {
                }
            });
        }
    }
}
