/*
 * Shows the signed-in user's conversations as a list that grows page by page, with a badge for
 * pending chat requests and a mode for deleting several conversations at once. LoadConvos fetches
 * the request count and one page on a background task, then adds rows on the main thread. The
 * ConvoIDs in guids keep repeats out across pages. When the row holding _lastItemId appears, the
 * next page is requested. Deleting, or returning from the chat or chat-request page, resets the
 * paging fields and reloads from page 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using Rg.Plugins.Popup.Services;
using FFImageLoading.Transformations;
using System.Runtime.Serialization.Json;

namespace App5.Views.Chat
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RecentConvos : RightNowContentPage
	{
        /// <summary>
        /// Page number passed to GetConvos; starts at 1 and is raised by one each time the last
        /// loaded row scrolls into view.
        /// </summary>
        int _pageNo;
        /// <summary>
        /// ConvoID of the most recently added row; LvConvos_ItemAppearing compares against it to
        /// decide when to fetch the next page.
        /// </summary>
        Guid _lastItemId;
        /// <summary>
        /// Set when a page comes back null or holds only conversations already shown; stops further
        /// paging until a reload clears it.
        /// </summary>
        bool _noMore;
        /// <summary>
        /// Blocks LvConvos_ItemAppearing from starting a second page load while one is in progress.
        /// </summary>
        bool _loading;
        /// <summary>
        /// True while the delete-selection mode is active; it changes what a row tap and the back
        /// button do.
        /// </summary>
        bool _isSelecting;

        /// <summary>
        /// Every ConvoID already added to _items, used to drop rows that appear again on a later
        /// page.
        /// </summary>
        List<Guid> guids;
        ObservableCollection<sp_GetUserConversations_Result> _items;

        public RecentConvos()
		{
			InitializeComponent();

            guids = new List<Guid>();

            NavigationPage.SetHasNavigationBar(this, false);

            // The ListView is bound to this collection, so rows are added only by appending to it,
            // never by rebinding.
            _items = new ObservableCollection<sp_GetUserConversations_Result>();           
            lvConvos.ItemsSource = _items;

            BackgroundColor = Color.FromRgb(236, 234, 242);

            _pageNo = 1;
            LoadConvos(RightNowContentPage.UserID);
            
            lvConvos.ItemTapped += (sender, e) =>
            {
                if (e.Item == null)
                    return;
                // Clearing SelectedItem after a tap stops the row from staying highlighted.
                Task.Delay(200);
                if (sender is ListView lst) lst.SelectedItem = null;
            };

            lvConvos.ItemAppearing += LvConvos_ItemAppearing;

            // Opens the chat-requests page; its Disappearing handler reloads the list so accepted
            // requests appear.
            TapGestureRecognizer tapped_newchats = new TapGestureRecognizer();
            tapped_newchats.Tapped += async (s, e) =>
            {                
                var page = new ChatRequests();
                page.Disappearing += ChatRequests_Disappearing;
                await Navigation.PushAsync(page);                
            };
            FrmNewChats.GestureRecognizers.Add(tapped_newchats);

            // The first tap enters selection mode and clears every row's selection; a second tap
            // deletes whatever is selected.
            TapGestureRecognizer tapped_delete = new TapGestureRecognizer();
            tapped_delete.Tapped += (s, e) =>
            {
                if(_isSelecting)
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
            };
            ImgStartDelete.GestureRecognizers.Add(tapped_delete);
        }

        void ChatRequests_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // guids must be cleared along with _items, or reloaded conversations would be
                // filtered out as repeats and the list would stay empty.
                _pageNo = 1;
                guids.Clear();
                _items.Clear();
                _noMore = false;

                LoadConvos(RightNowContentPage.UserID);
            });
        }

        void DeletedSelected()
        {
            Task.Run(() =>
            {
                try
                {
                    Device.BeginInvokeOnMainThread(DeleteSelectedConvos);
                }
                catch (Exception) { }
            });
        }

        /// <summary>
        /// Needs at least one selected row and a confirmation. After the delete call, selection
        /// mode ends whatever the outcome; only on success is the list rebuilt from page 1.
        /// </summary>
        async void DeleteSelectedConvos()
		{
			var selectedIds = _items.Where(a => a.IsSelected).Select(a => a.ConvoID).ToArray();

			if (selectedIds == null || !selectedIds.Any())
			{
				await DisplayAlert("Error!", "Select conversations first!", "Ok");
				return;
			}

			var ask = await DisplayAlert("Warning!", "Are you sure you want to delete selected conversations?", "Yes", "No");

			if (!ask)
				return;

			var isDeleted = await ViewModelOperations.MessagesOperations.Instance.DeleteConvos(selectedIds, Guid.Parse(App.CurrentUserId));

            ImgStartDelete.Source = "deleteconvo.png";
            _isSelecting = false;

            if (isDeleted)
            {
                _pageNo = 1;
                guids.Clear();
                _items.Clear();
                _noMore = false;

                LoadConvos(RightNowContentPage.UserID);
            }
            else await DisplayAlert("Error!", "Error occurred, please try again later.", "Ok");
        }

        /// <summary>
        /// Example: page 1 returns A, B and C, so _lastItemId is C. When C's row appears, _pageNo
        /// becomes 2 and the next page loads.
        /// </summary>
        private void LvConvos_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            if (_noMore || _loading)
                return;

            if ((e.Item as sp_GetUserConversations_Result).ConvoID == _lastItemId)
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

        /// <summary>
        /// In selection mode the press only leaves that mode; otherwise it pops this page and
        /// switches to the first tab. Returning true in both cases means the default back handling
        /// never runs.
        /// </summary>
        protected override bool OnBackButtonPressed()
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

            if (Navigation.NavigationStack.Any())
                Navigation.PopAsync();

            PagesInstances.CurrentMainPage.ReturnToFirstTab();

            return true;
        }

        /// <summary>
        /// _loading is set before the task starts, so a scroll event that fires right away cannot
        /// start a second load.
        /// </summary>
        void LoadConvos(string userId)
        {
            _loading = true;
            Task.Run(async () =>
            {
                try
                {
                    var requests = await ViewModelOperations.MessagesOperations.Instance.GetChatRequests(userId);

                    // A positive count shows the badge with that number; zero or less hides it.
                    if (requests > 0)
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LblNewChats.Text = requests.ToString();
                            FrmNewChats.IsVisible = true;
                        });
                    }
                    else
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            LblNewChats.Text = "0";
                            FrmNewChats.IsVisible = false;
                        });
                    }

                    // Fetches the page given by _pageNo at the time the task runs.
                    var result = await ViewModelOperations.MessagesOperations.Instance.GetConvos(userId, _pageNo, true);

                    if (result == null)
                    {
                        _noMore = true;
                        return;
                    }

                    // Example: if page 2 overlaps page 1 by one conversation, that row is dropped
                    // here. If every row is dropped, paging stops.
                    result = result.Where(a => !guids.Contains(a.ConvoID)).ToList();

                    if (!result.Any())
                    {
                        _noMore = true;
                        return;
                    }

                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // _lastItemId ends up as the last row of this page, which is the row that
                        // triggers the next fetch.
                        foreach (var item in result)
                        {
                            _lastItemId = item.ConvoID;
                            guids.Add(_lastItemId);

                            item.IsSelecting = false;
                            item.AllRowColor = "Transparent";
                            _items.Add(item);
                        }
                    });
                }
                catch (Exception) { }
                finally { _loading = false; }
            });
        }

        /// <summary>
        /// In selection mode a tap only toggles the row's selected flag and icon; otherwise it
        /// stores the conversation in App fields and opens the chat page.
        /// </summary>
        void OnProfileClicked(object sender, EventArgs e)
		{
			var viewSender = (ViewCell)sender;
			var item = viewSender.BindingContext as sp_GetUserConversations_Result;

			if (item != null)
            {
                if(_isSelecting)
                {                    
                    if(item.IsSelected)
                    {
                        item.IsSelected = false;                        
                        item.ImgSelect = "notselected.png";
                        return;
                    }

                    item.IsSelected = true;
                    item.ImgSelect = "selected.png";
                    return;
                }

                Device.BeginInvokeOnMainThread(() =>
                {
                    App.CurrentTargetedUserName = item.UserName.Trim();
                    App.CurrentConversationId = item.ConvoID.ToString();
                    App.CurrentTargetedUserImg = item.UserImg;

                    // The other participant is whichever ID differs from the current user. The
                    // current ID is lowercased because Guid.ToString gives lowercase text.
                    if(App.CurrentUserId.ToLower() == item.FirstUserID.ToString())
                        App.CurrentTargetedUserId = item.SecondUserID.ToString();
                    else
                        App.CurrentTargetedUserId = item.FirstUserID.ToString();

                    var page = new ChatPage();
                    page.Disappearing += Chatpage_Disappearing;

                    Navigation.PushModalAsync(page);
                });
            }
		}

        /// <summary>
        /// Coming back from a chat leaves selection mode and reloads from page 1, so the list
        /// reflects messages sent there.
        /// </summary>
        void Chatpage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ImgStartDelete.Source = "deleteconvo.png";
                _isSelecting = false;

                _pageNo = 1;
                guids.Clear();
                _items.Clear();
                _noMore = false;

                LoadConvos(RightNowContentPage.UserID);
            });
        }
	}
}
