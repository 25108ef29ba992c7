/*
 * Runs the chat screen between the current user and one targeted user: it fetches the conversation
 * on a background task, renders each message as a ChatBubble in layoutLabels and uses msgsIds to
 * keep any message from being drawn twice. lastMsgTime is the cursor for later incremental
 * fetches, which run after each send, on incoming MessagingCenter "Messages" notices and on a
 * retry timer while bubbles are still sending. Typing state is pushed to the server only when it
 * changes, while the other user's status comes from a 4-second poll and from the typing notices
 * subscribed in OnAppearing. Network calls run in Task.Run, and control changes are queued on the
 * main thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using FFImageLoading.Work;
using App5.Code;
using App5.CustomControls;
using App5.ViewModelOperations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatPage : RightNowContentPage
    {
        /// <summary>
        /// Static, so one ChatPage instance can read photo bytes chosen on another. It holds the
        /// nav bar photo until an image send, and the preview stream factory reads it each time the
        /// source is opened.
        /// </summary>
        private static byte[] SelectedBytes;

        #region Fields
        /// <summary>
        /// Time of the last message in the most recent batch shown. It stays DateTime.MinValue
        /// until the first batch and is passed to GetConvo as the bound for incremental fetches.
        /// </summary>
        private DateTime lastMsgTime;
        /// <summary>
        /// The bubble treated as newest. DisplayConvo clears its status and last-message flag when
        /// a newer server message arrives.
        /// </summary>
        private ChatBubble lastBubble;
        private List<ChatBubble> chatBubbles;

        /// <summary>
        /// Ids already rendered or reported sent. DisplayConvo checks this list to update a
        /// bubble's time instead of adding a duplicate.
        /// </summary>
        private List<Guid> msgsIds;
        string currentConvoId;
        /// <summary>
        /// Text typed since typing was reported. Empty means "not typing", which lets
        /// TxtMsg_TextChanged call the server only on transitions.
        /// </summary>
        private string msgChanges = string.Empty;
        private bool _isTyping = false;
        /// <summary>
        /// Cleared by OnDisappearing. The status timer reads it on its next tick and stops.
        /// </summary>
        private bool _pollStatus = true;
        /// <summary>
        /// Keeps GetLiveUserStatus from starting a second timer while one is still ticking.
        /// </summary>
        private bool _statusTimerRunning = false;
        #endregion


        public ChatPage()
        {
            try
            {
                InitializeComponent();

                PagesInstances.CurrentPageIsChat = true;

                NavigationPage.SetHasNavigationBar(this, false);

                NavBar.ChatToName = App.CurrentTargetedUserName;

                msgsIds = new List<Guid>();
                chatBubbles = new List<ChatBubble>();
                lastMsgTime = DateTime.MinValue;

                // Applied only when a screen width is known: 720 gives a request of 640. Otherwise
                // the entry keeps its XAML width.
                if(App.CurrentAndroidOptions.CurrentScreenWidth!=null)
                    txtMsg.WidthRequest = App.CurrentAndroidOptions.CurrentScreenWidth.Value - 80;

                // LoadConvos passes a null time, which fetches the whole conversation on a
                // background task; status polling then starts.
                InitializeEvents();

                LoadConvos();

                GetLiveUserStatus();
            }
            catch(Exception ex)
            {

            }
        }

        private void InitializeEvents()
        {
            txtMsg.TextChanged += TxtMsg_TextChanged;
            btnSendImg.Clicked += BtnSendImg_Clicked;
            btnCancel.Clicked += BtnCancel_Clicked;
            txtMsg.Focused += TxtMsg_Focused;
            txtMsg.Unfocused += TxtMsg_Unfocused;

            NavBar.OnTitleClick += NavBar_OnTitleClick;
            NavBar.OnPhotoSelected += NavBar_OnPhotoSelected;
            NavBar.UpdateTitleClickedEvent();

            TapGestureRecognizer tgrSend = new TapGestureRecognizer();
            // The send icon is an image, so a tap gesture rather than a Clicked event drives
            // SendMessage.
            tgrSend.Tapped += (s, e) => { SendMessage(); };

            ImgSend.GestureRecognizers.Add(tgrSend);
        }

        private void NavBar_OnPhotoSelected(byte[] PhotoBytes)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                SelectedBytes = PhotoBytes;
                gridPanel.IsVisible = true;
                // The factory builds a new MemoryStream over the static array each time the image
                // source is read.
                ImgPreview.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(SelectedBytes));
            });
        }

        private void GetLiveUserStatus()
        {
            // The timer returns true, so the status is polled every 4 seconds while the page is
            // showing. It stops after the page disappears, and OnAppearing starts it again.
            if (_statusTimerRunning)
                return;
            _statusTimerRunning = true;
            // The network call is pushed into Task.Run, so each tick returns at once without
            // waiting for the reply.
            Device.StartTimer(TimeSpan.FromSeconds(4), () =>
            {
                // Resetting the running flag before returning false lets a later OnAppearing start
                // a fresh timer.
                if (!_pollStatus)
                {
                    _statusTimerRunning = false;
                    return false;
                }

                Task.Run(async () =>
                {
                    var status = await MessagesOperations.Instance.GetUserChatStatus(App.CurrentTargetedUserName, App.CurrentUserName);
                    string gg = "";

                    if (status != null)
                    {
                        // Index 1 (typing) wins over index 0 (online): {true,true} gives
                        // "Typing...", {true,false} gives "Online", {false,false} gives "Offline".
                        if (status[1])
                            gg = "Typing...";
                        else if (status[0])
                            gg = "Online";
                        else
                            gg = "Offline";

                        if (gg != "")
                        {
                            Device.BeginInvokeOnMainThread(() =>
                            {
                                NavBar.ChatToStatus = gg;
                            });
                        }
                    }
                });

                return true;
            });
        }

        private void TxtMsg_Unfocused(object sender, FocusEventArgs e)
        {
            // An empty box has already reported "not typing" through TextChanged, so only
            // non-empty text needs the reset here.
            if (!string.IsNullOrEmpty(txtMsg.Text))
            {
                _isTyping = false;
                msgChanges = string.Empty;
                UpdateTypingStatus();
            }
        }

        protected virtual void NavBar_OnTitleClick(object sender)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                Navigation.PushAsync(new App5.Views.Users.ProfileTabbedPage());
            });
        }

        void TxtMsg_Focused(object sender, FocusEventArgs e)
        {
            // With no bubbles there is nothing to scroll to, and the indexing below would fail.
            if (chatBubbles == null || chatBubbles.Any() == false)
                return;

            // xx is the largest scroll offset. With content 1000 and view 600 it is 400, so
            // ScrollY 350 keeps the position (below 355), while 360 scrolls to the end.
            var xx = scrView.ContentSize.Height - scrView.Height;

            if (scrView.ScrollY < xx - 45)
            {
                return;
            }

            // One-shot timer, since the callback returns false. After 200 ms it scrolls to the
            // last bubble.
            Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
            {
                var label = chatBubbles[chatBubbles.Count - 1];

                Device.BeginInvokeOnMainThread(() =>
                {
                    this.scrView.ScrollToAsync(label, ScrollToPosition.End, false);
                });
                return false;
            });
        }

        private void BtnCancel_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                ImgPreview.Source = null;
                gridPanel.IsVisible = false;
            });
        }
        private void BtnSendImg_Clicked(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                gridPanel.IsVisible = false;
            });

            // Carries the current text together with the selected photo bytes. Unlike SendMessage,
            // this path runs no word check and does not scroll.
            var new1 = new SharedModel.AbstractMessage()
            {
                MsgContent = txtMsg.Text,
                UserFrom = App.CurrentUserName,
                UserFromID = new Guid(App.CurrentUserId),
                UserTo = App.CurrentTargetedUserName,
                UserToID = new Guid(App.CurrentTargetedUserId),
                UserId = new Guid(App.CurrentUserId),
                ImgBytes = SelectedBytes
            };
            var labelChat = new ChatBubble(new1);
            labelChat.MessageSent += ChatBubble_MessageSent;

            // The bubble is listed and made lastBubble before sending, so LoadNewAddedConvos sees
            // it in the sending state and DisplayConvo keeps it as the newest.
            chatBubbles.Add(labelChat);
            lastBubble = labelChat;
            labelChat.SendMessage();
            

            Device.BeginInvokeOnMainThread(async() =>
            {
                txtMsg.Text = string.Empty;
                AddChatBubble(labelChat);

                await Task.Run(() => Task.Delay(100));
            });
        }

        private void TxtMsg_TextChanged(object sender, TextChangedEventArgs e)
        {
            ImgSend.Source = string.IsNullOrEmpty(txtMsg.Text) ? "unsend.png" : "send.png";

            // Typing "h" with msgChanges empty reports typing once. Typing "he" then appends
            // "he".Replace("h","") = "e", making "he" with no server call. Clearing the box
            // reports not typing.
            if (!string.IsNullOrEmpty(txtMsg.Text) && string.IsNullOrEmpty(msgChanges))
            {
                _isTyping = true;
                msgChanges = txtMsg.Text;
                UpdateTypingStatus();
            }
            else if (!string.IsNullOrEmpty(txtMsg.Text) && !string.IsNullOrEmpty(msgChanges))
            {
                msgChanges += txtMsg.Text.Replace(msgChanges, "");
            }
            else if (string.IsNullOrEmpty(txtMsg.Text) && !string.IsNullOrEmpty(msgChanges))
            {
                _isTyping = false;
                msgChanges = string.Empty;
                UpdateTypingStatus();
            }
        }

        private void UpdateTypingStatus()
        {
            // Fire-and-forget. The flag is read when the task runs, not when it is queued.
            Task.Run(async () =>
            {
                //Update typing status
                await MessagesOperations.Instance.SetUserChatStatus(App.CurrentUserName, App.CurrentTargetedUserName, _isTyping);
            });
        }

        #region Signal
        /// <summary>
        /// The two typing notices set the status text directly. Any other message triggers an
        /// incremental fetch instead of showing its text.
        /// </summary>
        protected void OnMessageReceived(string message, string username)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (message == "Typing1")
                {
                    NavBar.ChatToStatus = "Typing...";
                }
                else if (message == "Typing0")
                {
                    NavBar.ChatToStatus = "Online";
                }
                else
                {
                    LoadNewAddedConvos();
                }
            });
        }

        private void SendMessage()
        {
            // Rejected text shows an alert and clears the box, and no bubble is created.
            if (Code.PervertsFighter.ContainsBadWord(txtMsg.Text))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await DisplayAlert("Warning!", "You're using some bad words which are not allowed here", "OK");
                    txtMsg.Text = string.Empty;
                });

                return;
            }

            var new1 = new SharedModel.AbstractMessage()
            {
                MsgContent = txtMsg.Text,
                UserFrom = App.CurrentUserName,
                UserTo = App.CurrentTargetedUserName,
                UserFromId = App.CurrentUserId,
                UserToId = App.CurrentTargetedUserId
            };
            var labelChat = new ChatBubble(new1);
            labelChat.MessageSent += ChatBubble_MessageSent;

            chatBubbles.Add(labelChat);
            lastBubble = labelChat;
            labelChat.SendMessage();

            Device.BeginInvokeOnMainThread(() =>
            {
                txtMsg.Text = string.Empty;
                AddChatBubble(labelChat);

                this.scrView.ScrollToAsync(labelChat, ScrollToPosition.End, false);
            });
        }

        void ChatBubble_MessageSent(Guid msgId)
        {
            // Recording the id first means the server copy of this message in the next batch only
            // updates the existing bubble's time.
            if (!msgsIds.Contains(msgId))
                msgsIds.Add(msgId);

            // The sending bubble wrote this id into its own MsgId before raising MessageSent.

            LoadNewAddedConvos();
        }
        #endregion

        #region Methods
        protected void LoadConvos()
        {
            Task.Run(async () =>
            {
                var result = await MessagesOperations.Instance.GetConvo(App.CurrentConversationId, App.CurrentUserId, App.CurrentTargetedUserId, default(DateTime?));

                if (result != null)
                {
                    try
                    {
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            layoutLabels.IsVisible = true;
                            DisplayConvo(result);
                        });

                        await MessagesOperations.Instance.SetUnreadMsgsToRead(App.CurrentTargetedUserName, App.CurrentUserName);
                    }
                    catch(Exception ex)
                    {

                    }
                }
            });
        }

        private void LoadNewAddedConvos()
        {
            // While any bubble is still sending, another one-shot call is scheduled after 5
            // seconds, and this repeats until none are sending. The fetch below runs either way.
            if(this.chatBubbles.Any(a=>a.ChatBubbleStatus == MessageStatus.sending))
            {
                Device.StartTimer(TimeSpan.FromSeconds(5), () =>
                {
                    LoadNewAddedConvos();
                    return false;
                });
            }

            Task.Run(async () =>
            {
                // lastMsgTime lets the server limit the batch. Messages already shown are still
                // filtered out by msgsIds in DisplayConvo.
                var result = await MessagesOperations.Instance.GetConvo(App.CurrentConversationId, App.CurrentUserId, App.CurrentTargetedUserId, lastMsgTime);

                if (result != null)
                {
                    try
                    {
                        // Rendering is only queued on the main thread, so marking messages read
                        // does not wait for it.
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            DisplayConvo(result);
                        });
                        await MessagesOperations.Instance.SetUnreadMsgsToRead(App.CurrentTargetedUserName, App.CurrentUserName);
                    }
                    catch(Exception ex)
                    {

                    }
                }
            });
        }

        private void DisplayConvo(List<SharedModel.ConvoMessage> result)
        {
            if (result.Count == 0)
                return;

            // Clears the last-message flag on every flagged bubble except lastBubble, leaving at
            // most that one marked before the new batch is added.
            var chatBubblesTemp = chatBubbles.Where(a => a.IsLastMsg && a.MsgId != lastBubble.MsgId).ToList();
            foreach (var item in chatBubblesTemp)
            {
                item.ChatBubbleLastMsg = false;
            }

            // The final element of the batch is treated as newest, and its time becomes the next
            // fetch cursor.
            var lastItem = result[result.Count-1];

            lastMsgTime = lastItem.MsgTime;

            foreach (var item in result)
            {
                // A known id, such as a locally sent bubble, only takes the server time and is
                // skipped.
                if (msgsIds.Contains(item.MsgID))
                {
                    var varr = chatBubbles.FirstOrDefault(a => a.MsgId == item.MsgID);
                    if (varr != null)
                        varr.ChatBubbleTime = item.MsgTime;
                    continue;
                }

                // For the newest unseen message, the previous last bubble loses its status and
                // flag, a new bubble is created with the last flag set, and the view scrolls to
                // it.
                if (item.MsgID == lastItem.MsgID)
                {
                    if (lastBubble != null)
                    {
                        lastBubble.ChatBubbleStatus = MessageStatus.Empty;
                    }

                    if (lastBubble != null)
                        lastBubble.IsLastMsg = false;

                    lastBubble = new ChatBubble(item, true);

                    chatBubbles.Add(lastBubble);

                    AddChatBubble(lastBubble);

                    scrView.ScrollToAsync(lastBubble, ScrollToPosition.End, false);
                }
                else
                {
                    var gg = new ChatBubble(item, false);
                    chatBubbles.Add(gg);
                    AddChatBubble(gg);
                }

                // Recorded after rendering, so receiving the same batch again adds nothing.
                msgsIds.Add(item.MsgID);
            }
        }


        /// <summary>
        /// Virtual hook. Bubbles are appended in call order, so the newest sits at the bottom.
        /// </summary>
        protected virtual void AddChatBubble(ChatBubble bubble)
        {
            layoutLabels.Children.Add(bubble);
        }
        #endregion
        #region Events
        private void BtnAttachPic_Clicked(object sender, EventArgs e)
        {
            PickPhoto();
        }
        #endregion

        /// <summary>
        /// If the page reappears within 4 seconds, the old timer has not stopped yet, so
        /// GetLiveUserStatus returns early and the old timer carries on because _pollStatus is true
        /// again.
        /// </summary>
        protected override void OnAppearing()
        {
            PagesInstances.CurrentPageIsChat = true;

            App.IsChatting = true;

            _pollStatus = true;
            GetLiveUserStatus();

            if(App.CurrentSignalRClient==null)
            {
                App.CurrentSignalRClient = new ViewModels.SignalRClient("http://chat.example/signalr");
            }

            // Each subscription ignores notices whose id differs from the targeted user, and
            // OnMessageReceived queues its own main-thread work again.
            MessagingCenter.Subscribe<App, string>(this, "Typing1", (arg1, arg2) =>
            {
                if (arg2 == App.CurrentTargetedUserId)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        OnMessageReceived("Typing1", arg2);
                    });
                }
            });

            MessagingCenter.Subscribe<App, string>(this, "Typing0", (arg1, arg2) =>
            {
                if (arg2 == App.CurrentTargetedUserId)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        OnMessageReceived("Typing0", arg2);
                    });
                }
            });

            MessagingCenter.Subscribe<App, string>(this, "Messages", (arg1, arg2) =>
            {
                if (arg2 == App.CurrentTargetedUserId)
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        OnMessageReceived("Messages", arg2);
                    });
                }
            });

            
        }

        /// <summary>
        /// The status timer stops at its next tick. Nothing else is changed here.
        /// </summary>
        protected override void OnDisappearing()
        {            
            _pollStatus = false;

        }

        

        private void TxtMsg_Completed(object sender, EventArgs e)
        {
            // Returning focus after Completed keeps the entry active for the next message.
            txtMsg.Focus();
        }
    }
}
