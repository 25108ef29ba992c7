/*
 * Builds one chat message as a framed bubble: text, emoji, or image, with a row showing the time
 * and a delivery status underneath. Each constructor sets the image and own-message flags, picks a
 * font size, styles the frame and then builds the content tree, which stores the time and status
 * labels in fields. Later updates arrive from background tasks or a 2-second timer through
 * ChatBubbleStatus, ChatBubbleTime and ChatBubbleLastMsg; each of these edits those stored labels
 * on the main thread. The read-only properties near the end expose the same state to whatever
 * binds to the bubble.
 */
using App5.ViewModelOperations;
using FFImageLoading.Forms;
using SharedModel;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace App5.Views
{
    public class ChatBubble : Frame {

        #region Events

        /// <summary>
        /// Handler signature for MessageSent; it receives the id that the server returned for the
        /// message.
        /// </summary>
        public delegate void MessageSentDelegate(Guid msgId);

        /// <summary>
        /// Raised from SendMessage's background task once the server reply parses as a Guid, before
        /// the seen-polling timer starts.
        /// </summary>
        public event MessageSentDelegate MessageSent;

        #endregion

        #region Methods

        /// <summary>
        /// Lays out a loaded message as a grid with two auto-height rows and one auto-width column.
        /// The image or text goes in row 0 and the status row goes in row 1. When the message has
        /// an image, its text is not added to the grid.
        /// </summary>
        private Grid GetMainLayout(ConvoMessage item) {
            Grid mainLayout = new Grid();
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            mainLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            mainLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Auto) });
            if (_hasImage) {
                mainLayout.Children.Add(GetBubbleImage(item.ImageUrl),0,0);
                mainLayout.Children.Add(GetStatusLayout(item.MsgTime, item.IsSeen == 1),0,1);
            }
            else {
                if (!string.IsNullOrEmpty(item.MsgContent))
                {
                    mainLayout.Children.Add(GetTextLabel(), 0, 0);
                }
                mainLayout.Children.Add(GetStatusLayout(item.MsgTime, item.IsSeen==1), 0, 1);
            }
            return mainLayout;
        }

        /// <summary>
        /// Lays out a message that is still being sent. The status row is always the last child,
        /// which lets SendMessage insert the uploaded photo at Count - 1, just above it. The
        /// 20-unit margin goes on the inner side: left for own messages, right for others.
        /// </summary>
        private StackLayout GetMainLayout() {
            StackLayout mainLayout = new StackLayout();
            if (!string.IsNullOrEmpty(BubbleConvo.MsgContent))
            {
                mainLayout.Children.Add(GetTextLabel());
            }
            mainLayout.Children.Add(GetStatusLayout(null, null));
            mainLayout.Margin = _hasImage ? new Thickness(0) : IsSelfMsg?new Thickness(20, 0, 0, 0): new Thickness(0, 0, 20, 0);
            return mainLayout;
        }

        /// <summary>
        /// Reads _hasImage, _isOnlyEmojis and IsSelfMsg, so they must be set before this runs.
        /// Image bubbles get a black frame. Emoji-only bubbles get no fill, border, corner radius
        /// or shadow. Own messages are aligned to the end and others to the start.
        /// </summary>
        private void FormatBubble() {
            Padding = new Thickness(5);
            Margin = _isOnlyEmojis || _hasImage ? new Thickness(0) : new Thickness(5);
            if (_hasImage)
            {
                BackgroundColor = Color.FromHex("#000000");
                BorderColor = Color.Wheat;
                CornerRadius = 10;
            }
            else
            {
                BackgroundColor = _isOnlyEmojis ? Color.Transparent : IsSelfMsg ? Color.FromHex("#d0e6a5") : Color.FromHex("#c5f0f8");
                BorderColor = _isOnlyEmojis || _hasImage ? Color.Transparent : Color.DarkGray;
                CornerRadius = _isOnlyEmojis ? 0 : 10;
            }
            HorizontalOptions = IsSelfMsg ? LayoutOptions.End : LayoutOptions.Start;
            HasShadow = !_isOnlyEmojis && !_hasImage;
        }

        /// <summary>
        /// Runs on a timer thread every 2000 ms.
        /// </summary>
        private void BubbleTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e) {
            TrackMsgStatus();
        }

        /// <summary>
        /// Converts the stored UTC time to local time and picks a format from how many whole days
        /// have passed. Less than one day, including future times, gives "HH:mm". One to six days
        /// gives weekday and time; for example, 3 days ago gives "ddd HH:mm". Seven or more days
        /// gives the full date.
        /// </summary>
        private string GetTimeString(DateTime dateTime) {
            DateTime localTime = TimeZoneInfo.ConvertTimeFromUtc(dateTime, TimeZoneInfo.Local);
            TimeSpan timeDifference = (DateTime.Now - localTime);
            if (timeDifference.Days <= 0)
            {
                return localTime.ToString("HH:mm");
            }
            else if (timeDifference.Days > 0 && timeDifference.Days < 7)
            {
                return localTime.ToString("ddd HH:mm");
            }
            else
            {
                return localTime.ToString("ddd, MMM d, yyyy");
            }
        }

        /// <summary>
        /// Kept so that ChatBubbleTime and MsgTimeAgo can reach the label after the layout is
        /// built.
        /// </summary>
        private Label _lblTime;

        /// <summary>
        /// While the status is sending, the label shows "Now" and msgTime is not read; otherwise
        /// msgTime must have a value.
        /// </summary>
        private Label GetTimeLabel(DateTime? msgTime)
        {
            Label lblTime = new Label
            {
                Text = _msgStatus==MessageStatus.sending? "Now" : GetTimeString(msgTime.Value),
                TextColor = Color.FromHex("#595959"),
                FontSize = 10,
                Margin = IsLastMsg ? new Thickness(5, 0, 10, 2) : new Thickness(0, 0, 0, 4),
                HorizontalTextAlignment = TextAlignment.End
            };
            return lblTime;
        }

        /// <summary>
        /// Kept so that status changes and ChatBubbleLastMsg can rewrite the label; its Text drives
        /// StatusIcon.
        /// </summary>
        private Label _lblStatus;

        /// <summary>
        /// Only the last own message gets status text; the label stays empty for every other
        /// bubble.
        /// </summary>
        private Label GetStatusLabel(bool? isSeen) {
            Label lblStatus = new Label();
            if (IsLastMsg && IsSelfMsg) {
                lblStatus.Text = _msgStatus == MessageStatus.sending ? "sending": isSeen.Value ? "seen" : "sent";
                lblStatus.Margin = _isOnlyEmojis? new Thickness(0, 0, 10, 0) : new Thickness(0, 0, 10, 0);
            }
            lblStatus.TextColor = Color.FromHex("#595959");
            lblStatus.FontSize = 10;
            return lblStatus;
        }

        /// <summary>
        /// Records the URL in ImgUrl; the tap handler reads ImgUrl when tapped, not when the image
        /// is built.
        /// </summary>
        private CachedImage GetBubbleImage(string imgSource)
        {
            ImgUrl = imgSource;
            CachedImage imageView = new CachedImage { DownsampleWidth=200, DownsampleToViewSize=true, Aspect=Aspect.AspectFit, Source = ImageSource.FromUri(new Uri(imgSource)) };
            TapGestureRecognizer tapRecognizer = new TapGestureRecognizer();
            tapRecognizer.Tapped += (s, e) => {
                Device.BeginInvokeOnMainThread(() => Navigation.PushAsync(new PhotoViewer(ImgUrl)));
            };
            imageView.GestureRecognizers.Add(tapRecognizer);
            return imageView;
        }

        /// <summary>
        /// Assigns _lblTime and _lblStatus. The PropertyChanged hook turns every status text change
        /// into a StatusIcon notification. Image bubbles get a black strip with white text so the
        /// row stays readable over the picture.
        /// </summary>
        private StackLayout GetStatusLayout(DateTime? time, bool? isSeen) {
            _lblTime = GetTimeLabel(time);
            _lblStatus = GetStatusLabel(isSeen);
            _lblStatus.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Label.Text)) OnPropertyChanged(nameof(StatusIcon)); };
            StackLayout statusLayout = new StackLayout();
            statusLayout.Orientation = StackOrientation.Horizontal;
            statusLayout.Children.Add(_lblTime);
            statusLayout.Children.Add(_lblStatus);
            statusLayout.VerticalOptions = LayoutOptions.End;
            statusLayout.HorizontalOptions = _isOnlyEmojis? LayoutOptions.Start : LayoutOptions.End;
            if (_hasImage) {
                statusLayout.BackgroundColor = Color.Black;
                _lblTime.TextColor = Color.White;
                _lblStatus.TextColor = Color.White;
                statusLayout.Margin = new Thickness(5, 0, 0, 0);
            }
            else {
                statusLayout.Margin = new Thickness(5, 0, 0, 0);
            }
            return statusLayout;
        }

        /// <summary>
        /// Uses _fontSize and _isOnlyEmojis, so GetFontSize must run first.
        /// </summary>
        private Label GetTextLabel() {
            Label txtLabel = new Label {
                Text = BubbleConvo.MsgContent,
                FontSize = _fontSize
            };
            txtLabel.TextColor =IsSelfMsg? Color.Black : Color.Black;
            txtLabel.Margin = _hasImage ? new Thickness(10, 2, 10, 2) : new Thickness(5, 2, 5, 2);
            txtLabel.VerticalOptions = LayoutOptions.End;
            txtLabel.HorizontalOptions = _isOnlyEmojis? LayoutOptions.Start: LayoutOptions.End;
            txtLabel.FontFamily = "Roboto-Regular.ttf#Roboto";
            return txtLabel;
        }

        /// <summary>
        /// Send the message if still exist in the bubble
        /// </summary>
        public void SendMessage() {
            // A bubble with no message has nothing to send.
            if (BubbleConvo == null)
            {
                return;
            }
            // All network work runs off the UI thread; status changes made here reach the label
            // through the main-thread dispatch in ChatBubbleStatus.
            Task.Run(async () =>
            {
                // An attached photo is uploaded first. If the upload returns empty or "0", the
                // bubble is marked error and the text message is never sent.
                if (BubbleConvo.ImgBytes != null)
                {
                    if (string.IsNullOrEmpty(BubbleConvo.MsgContent))
                        BubbleConvo.MsgContent = "";
                    string photoResult = await MessagesOperations.Instance.SendUserPhoto(new UserPhoto { FileContent = BubbleConvo.ImgBytes, UserID = BubbleConvo.UserId });
                    if (string.IsNullOrEmpty(photoResult) || photoResult == "0")
                    {
                        ChatBubbleStatus = MessageStatus.error;
                        return;
                    }
                    // The returned URL becomes the message's attachment before SendMessage is
                    // called below, so the message carries it.
                    BubbleConvo.AttachedImg = photoResult;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        CachedImage photoView = new CachedImage { DownsampleWidth=200, DownsampleToViewSize=true, Source = ImageSource.FromUri(new Uri(photoResult)) };
                        ImgUrl = photoResult;
                        TapGestureRecognizer tapRecognizer = new TapGestureRecognizer();
                        tapRecognizer.Tapped += (s, e) => {
                            Device.BeginInvokeOnMainThread(() => Navigation.PushAsync(new PhotoViewer(ImgUrl)));
                        };
                        photoView.GestureRecognizers.Add(tapRecognizer);
                        OnPropertyChanged(nameof(ImageUrl));
                        // Inserts the photo just before the status row, which GetMainLayout()
                        // placed last.
                        if (Content is StackLayout contentLayout)
                            contentLayout.Children.Insert(contentLayout.Children.Count - 1, photoView);
                    });
                }
                string result = await MessagesOperations.Instance.SendMessage(BubbleConvo);
                try
                {
                    // A reply that parses as a Guid means success and gives the message its id;
                    // the literal "Blocked" and anything else map to the Blocked and error
                    // statuses.
                    if (Guid.TryParse(result, out MsgId))
                    {
                        ChatBubbleStatus = MessageStatus.sent;
                        MessageSent(MsgId);
                        // The timer starts only if none is running, so repeated sends do not stack
                        // pollers.
                        if (_bubbleTimer == null)
                        {
                            _bubbleTimer = new System.Timers.Timer(2000);
                            _bubbleTimer.Elapsed += BubbleTimer_Elapsed;
                            _bubbleTimer.Start();
                        }
                    }
                    else if (result == "Blocked")
                    {
                        ChatBubbleStatus = MessageStatus.Blocked;
                    }
                    else
                    {
                        ChatBubbleStatus = MessageStatus.error;
                    }
                }
                catch (Exception)
                {
                    // Any exception thrown in this block, including from MessageSent handlers,
                    // leaves the bubble showing error.
                    ChatBubbleStatus = MessageStatus.error;
                }
            });
        }

        /// <summary>
        /// Walks up the parent chain to the root element. The bubble counts as attached only if
        /// that root is the Application, meaning it is still in the live visual tree.
        /// </summary>
        private bool IsAttached() {
            Element element = this;
            while (element.Parent != null) {
                element = element.Parent;
            }
            return element is Application;
        }

        /// <summary>
        /// Also sets _isOnlyEmojis as a side effect, and needs _hasImage already set. Length / 2
        /// estimates the symbol count, assuming two UTF-16 characters per emoji. For example, a
        /// 4-character string with an emoji count of 2 gives lettersCount 2. The counts match, so
        /// the message is treated as emoji-only, and with fewer than 4 emojis it gets size 28.
        /// </summary>
        private int GetFontSize(string message) {
            _isOnlyEmojis = false;
            if (_hasImage)
            {
                return 14;
            }
            if (string.IsNullOrEmpty(message) || _hasImage)
            {
                return 16;
            }
            int emojisCount = message.GetNumberOfEmojis();
            int lettersCount = message.Length / 2;
            if (emojisCount == 0)
            {
                if (message.IsHeart()) {
                    _isOnlyEmojis = true;
                    return 60;
                }
                // Every letter count currently falls to the default of 16.
                switch (lettersCount)
                {
                    default:
                        return 16;
                }
            }
            else {
                // A mix of text and emojis, where the counts differ, gets normal size.
                if (lettersCount > 0 && emojisCount != lettersCount)
                {
                    return 16;
                }
            }
            _isOnlyEmojis = true;
            if (message.IsHeart()) {
                return 60;
            }
            if (emojisCount == 1)
            {
                return 40;
            }
            else if (emojisCount < 4)
            {
                return 28;
            }
            else
            {
                return 16; 
            }
        }

        /// <summary>
        /// Check if message status changed (seen/not seen)
        /// </summary>
        private void TrackMsgStatus() {
            // Polling ends once the bubble is no longer the last message, is already seen or is no
            // longer on screen; only the last own message shows a read status.
            if (!IsLastMsg || _msgStatus == MessageStatus.seen || !IsAttached()) {
                // The timer is unhooked, disposed and nulled so that SendMessage's null check can
                // create a fresh one later.
                _bubbleTimer.Stop();
                _bubbleTimer.Elapsed -= BubbleTimer_Elapsed;
                _bubbleTimer.Dispose();
                _bubbleTimer = null;
                return;
            }
            // The read check runs asynchronously. This tick's check below usually runs before the
            // result arrives, so a seen result is acted on at the next tick's early exit.
            Task.Run(async () =>
            {
                bool isSeen = await MessagesOperations.Instance.IsMsgRead(MsgId);
                if (isSeen) {
                    ChatBubbleStatus = MessageStatus.seen;
                }
            });
            if (_msgStatus == MessageStatus.seen) {
                _bubbleTimer.Stop();
            }
        }

        #endregion

        #region Members

        /// <summary>
        /// Kept in sync by ChatBubbleStatus; read on timer and background threads as well as the UI
        /// thread.
        /// </summary>
        private MessageStatus _msgStatus;
        /// <summary>
        /// Non-null only while seen-polling is active; created by the own-message constructor or
        /// after a successful send.
        /// </summary>
        private System.Timers.Timer _bubbleTimer;
        private bool _isOnlyEmojis;
        private bool _hasImage;
        private int _fontSize;
        /// <summary>
        /// Set from the loaded message, or overwritten by the server reply in SendMessage; polled
        /// by IsMsgRead.
        /// </summary>
        public Guid MsgId;
        public AbstractMessage BubbleConvo;
        public bool IsLastMsg;
        public bool IsSelfMsg;
        public string ImgUrl;

        #endregion

        #region Properties

        /// <summary>
        /// is the last bubble message in the conversation
        /// </summary>
        public bool ChatBubbleLastMsg
        {
            // Clearing the label needs _lblStatus to exist, so this only works after a constructor
            // has built the content.
            set {
                IsLastMsg = value;
                if (!value)
                {
                    _lblStatus.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Message Status (sending, seen, sent, error)
        /// </summary>
        public MessageStatus ChatBubbleStatus
        {
            // The field is updated at once, but the label is updated later on the main thread. The
            // label shows the enum name, so a value such as Blocked leads StatusIcon to
            // "blocked.png".
            get { return _msgStatus; }
            set
            {
                _msgStatus = value;
                switch (_msgStatus)
                {
                    case MessageStatus.Empty:
                        Device.BeginInvokeOnMainThread(() => { _lblStatus.Text = string.Empty; });
                        break;
                    default:
                        Device.BeginInvokeOnMainThread(() => { _lblStatus.Text = _msgStatus.ToString(); });
                        break;
                }
            }
        }

        /// <summary>
        /// Write-only. It refreshes the visible time and notifies bindings of MsgTimeAgo.
        /// </summary>
        public DateTime ChatBubbleTime
        {
            set
            {
                Device.BeginInvokeOnMainThread(() => { _lblTime.Text = GetTimeString(value); OnPropertyChanged(nameof(MsgTimeAgo)); });
            }
        }

        // What the message cells bind to.
        public string MsgContent => BubbleConvo.MsgContent;
        /// <summary>
        /// Reflects ImgUrl, which changes after an upload; SendMessage raises the change
        /// notification for it.
        /// </summary>
        public string ImageUrl => ImgUrl;
        public bool ImgIsVisible => _hasImage;
        public bool IsOnlyEmojis => _isOnlyEmojis;
        public int FontSize => _fontSize;
        /// <summary>
        /// Null before the status row is built.
        /// </summary>
        public string MsgTimeAgo => _lblTime?.Text;
        public string TimePosition => IsSelfMsg ? "End" : "Start";
        // The state as the status label tells it (none while it is empty); the text as GetTextLabel sets it; the bubble shows no profile photo.
        public string StatusIcon => string.IsNullOrEmpty(_lblStatus?.Text) ? null : _lblStatus.Text.ToLowerInvariant() + ".png";
        /// <summary>
        /// Picks the current user's image for own messages and the chat partner's image for the
        /// others.
        /// </summary>
        public string UserImg => IsSelfMsg ? App.CurrentUserImage : App.CurrentTargetedUserImg;
        public bool ImgProfileVisible => false;
        public string EmojiPadding => "5,2,5,2";
        public Color TextColor => Color.Black;

        #region Constructors

        /// <summary>
        /// Sent Message Bubble
        /// </summary>
        /// <param name="item">Message</param>
        /// <param name="isLast">is last message in the conversation</param>
        public ChatBubble(ConvoMessage item, bool isLast) {
            // Reserves an eighth of the screen width on the side away from the sender; for
            // example, a width of 1080 gives a 135-unit margin. Needs CurrentScreenWidth to have a
            // value.
            int senderWidth = (App.CurrentAndroidOptions.CurrentScreenWidth.Value / 8);
            IsLastMsg = isLast;
            MsgId = item.MsgID;
            _msgStatus = MessageStatus.sent;
            // Only the text is copied into BubbleConvo, so image-only history bubbles keep their
            // URL solely through the grid built from item.
            BubbleConvo = new AbstractMessage
            {
                MsgContent = item.MsgContent
            };
            // Order matters here: _hasImage before GetFontSize, and IsSelfMsg before FormatBubble
            // and the layout.
            _hasImage = !string.IsNullOrEmpty(item.ImageUrl);
            _fontSize = GetFontSize(item.MsgContent);
            IsSelfMsg = item.IsSelfMsg == 1;
            FormatBubble();
            Content = GetMainLayout(item);
            // Replaces the margin that FormatBubble set.
            Margin = (IsSelfMsg ? new Thickness(senderWidth, 0, 0, 0) : new Thickness(0, 0, senderWidth, 0));
            // Own history messages poll for a seen status; TrackMsgStatus stops the polling at
            // once unless this is the last message.
            if (IsSelfMsg) {
                _bubbleTimer = new System.Timers.Timer(2000);
                _bubbleTimer.Elapsed += BubbleTimer_Elapsed;
                _bubbleTimer.Start();
            }
        }

        /// <summary>
        /// unsent message
        /// </summary>
        /// <param name="item">message</param>
        public ChatBubble(AbstractMessage item) {
            // The "Image 📷" placeholder text is dropped so that an image-only message shows no
            // caption.
            item.MsgContent = item.MsgContent== "Image 📷"?string.Empty: item.MsgContent;
            BubbleConvo = item;
            IsLastMsg = true;
            // The sending status makes the time label read "Now" and the status label read
            // "sending", and neither needs a time or seen value.
            _msgStatus = MessageStatus.sending;
            IsSelfMsg = true;
            _hasImage = BubbleConvo.ImgBytes != null;
            _fontSize = GetFontSize(item.MsgContent);
            FormatBubble();
            // The StackLayout form is required so that SendMessage can insert the uploaded photo
            // into it.
            Content = GetMainLayout();
        }

        #endregion

        #endregion
    }
}
