using App5.CustomControls;
using App5.Views.Popups;
using FFImageLoading.Forms;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace App5.Views
{
    /// <summary>
    /// The chat page of the shell (route "ChatPage?id=&amp;name="): ChatPage, which chats with the
    /// user App.CurrentTargetedUserId/Name, told its user by the route's query. Above the messages
    /// it holds the warning and the question of shared interests; the messages show in the chat cells.
    /// </summary>
    [QueryProperty(nameof(CurrentTargetedUserId), "id")]
    [QueryProperty(nameof(CurrentTargetedUserName), "name")]
    public class NewChatPage : ChatPage
    {
        // Runs before ChatPage's constructor, so that it loads no earlier chat; the chat loads
        // once the route gives its user.
        readonly bool _targetCleared = ClearTarget();
        readonly StackLayout _messagesLayout;
        ChatInterestsBox _interestsBox;

        public NewChatPage()
        {
            _messagesLayout = (StackLayout)this.FindByName<Frame>("gridPanel").Parent;
            _messagesLayout.Children.Insert(0, new ChatWarning());
            var tapPhoto = new TapGestureRecognizer();
            tapPhoto.Tapped += (s, e) => PopupNavigation.Instance.PushAsync(new ProfileOptionsPopup(CurrentTargetedUserId, CurrentTargetedUserName));
            this.FindByName<ChatNavigationBar>("NavBar").FindByName<CachedImage>("ImgUserPhoto").GestureRecognizers.Add(tapPhoto);
        }

        public string CurrentTargetedUserId
        {
            get => App.CurrentTargetedUserId;
            set
            {
                App.CurrentTargetedUserId = value;
                LoadConvos();
            }
        }

        public string CurrentTargetedUserName
        {
            get => App.CurrentTargetedUserName;
            set
            {
                App.CurrentTargetedUserName = value;
                this.FindByName<ChatNavigationBar>("NavBar").ChatToName = value;
            }
        }

        /// <summary>
        /// Closes the question of shared interests when it is open.
        /// </summary>
        public bool CloseInterestsQuestion()
        {
            if (_interestsBox == null || !_interestsBox.IsVisible || !_interestsBox.HasInterests)
                return false;
            _interestsBox.IsVisible = false;
            return true;
        }

        protected override void AddChatBubble(ChatBubble bubble)
        {
            bubble.Content = bubble.ImgIsVisible ? bubble.IsSelfMsg ? new SelfImageChatCell() : new ImageChatCell()
                : bubble.IsOnlyEmojis ? new EmojiChatCell() : bubble.IsSelfMsg ? new SelfChatCell() : (View)new ChatCell();
            bubble.Content.BindingContext = bubble;
            bubble.Padding = bubble.Margin = 0;
            bubble.BackgroundColor = bubble.BorderColor = Color.Transparent;
            bubble.HasShadow = false;
            bubble.HorizontalOptions = LayoutOptions.Fill;
            base.AddChatBubble(bubble);
        }

        protected override void NavBar_OnTitleClick(object sender)
        {
            Device.BeginInvokeOnMainThread(async () => await App.OpenUserProfile(CurrentTargetedUserName, CurrentTargetedUserId));
        }

        protected override void OnAppearing()
        {
            PagesInstances.CurrentPage = this;
            base.OnAppearing();
            // While the chat is open, a push from its user comes here under "5" (with the user's name), not to the notifications.
            App.CurrentChatWith = CurrentTargetedUserName ?? string.Empty;
            MessagingCenter.Subscribe<App, string>(this, "5", (app, name) =>
            {
                if (name.Equals(CurrentTargetedUserName, System.StringComparison.InvariantCultureIgnoreCase))
                    OnMessageReceived("Messages", name);
            });
            // The box reads its user from the current page as it is built, so it comes once the
            // page is current and the route has given its user.
            if (_interestsBox == null && !string.IsNullOrEmpty(CurrentTargetedUserId))
            {
                _interestsBox = new ChatInterestsBox();
                _interestsBox.InterestIsSelected += interest =>
                {
                    this.FindByName<Entry>("txtMsg").Text = interest;
                    CloseInterestsQuestion();
                };
                _messagesLayout.Children.Insert(1, _interestsBox);
            }
        }

        protected override void OnDisappearing()
        {
            PagesInstances.CurrentPage = null;
            App.CurrentChatWith = string.Empty;
            MessagingCenter.Unsubscribe<App, string>(this, "5");
            base.OnDisappearing();
        }

        static bool ClearTarget()
        {
            App.CurrentTargetedUserId = null;
            App.CurrentTargetedUserName = null;
            App.CurrentConversationId = null;
            return true;
        }
    }
}
