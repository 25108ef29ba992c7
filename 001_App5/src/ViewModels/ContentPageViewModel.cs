/*
 * Holds bindable display state for a content page: image file names, labels, a colour name, a mood
 * and an unread-message count. Each setter stores its value and raises PropertyChanged, even when
 * the value is unchanged. The constructor sets default icons and loads the count from the app
 * property "Msgs" when it exists. The first change of the count after construction only records
 * it. Later increases switch the menu bar and inbox images to their alert versions.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace App5.ViewModels
{
    public class ContentPageViewModel : INotifyPropertyChanged
    {
        string _pageTitle;
        string _userPoints;
        string _totalNumOfUsers;
        string _profilePic;
        string _menuBar;
        string _inboxIcon;
        string _msgsColor;
        string _ctrlDirection;

        int _numOfMsgs;
        bool isInit;
        string _moodIcon;
        string _mood;
        bool _copiedVisible;


        public string UserPoints
        {
            get { return _userPoints; }
            set
            {
                _userPoints = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(UserPoints)));
            }
        }
        public string CurrentMoodIcon
        {
            get { return _moodIcon; }
            set
            {
                _moodIcon = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentMoodIcon)));
            }
        }
        public string CurrentMood
        {
            get { return _mood; }
            set
            {
                _mood = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(CurrentMood)));
            }
        }

        public string PageTitle
        {
            get { return _pageTitle; }
            set
            {
                _pageTitle = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(PageTitle)));
            }
        }

        public string TotalUsers
        {
            get { return _totalNumOfUsers; }
            set
            {
                _totalNumOfUsers = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(TotalUsers)));
            }
        }

        public string ProfilePic
        {
            get { return _profilePic; }
            set { _profilePic = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(ProfilePic)));
            }
        }
        /// <summary>
        /// Example: the count starts at 0 with isInit true, and the constructor loads 3. The values
        /// differ, so isInit is cleared and the method returns without touching the icons. A later
        /// set to 5 is greater than 3, so the images become Bell.png and Inbox.png. A set to 2 only
        /// stores and notifies; nothing here restores the empty-inbox images.
        /// </summary>
        public int NumOfMsgs
        {
            get { return _numOfMsgs; }
            set {
                // The old count is captured before the field is overwritten, because the
                // comparison below needs it.
                int msgs = _numOfMsgs;
                _numOfMsgs = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(NumOfMsgs)));
                if (msgs != value)
                {
                    // If the stored "Msgs" is 0 or absent, the constructor changes nothing and
                    // isInit stays true, so the first real change is swallowed instead.
                    if (isInit)
                    {
                        isInit = false;
                        return;
                    }
                    if(value > msgs)
                    {
                        MenuBar = "Bell.png";
                        InboxIcon = "Inbox.png";
                        MsgsColor = "White";
                    }
                }
            }
        }
        public string MenuBar
        {
            get { return _menuBar; }
            set { _menuBar = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(MenuBar)));
            }
        }
        public string MsgsColor
        {
            get { return _msgsColor; }
            set { _msgsColor = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(MsgsColor)));
            }
        }

        public string CtrlDirection
        {
            // A null or empty value reads back as "Left", so bindings never see an empty
            // direction.
            get { return (String.IsNullOrEmpty(_ctrlDirection))? "Left" :_ctrlDirection; }
            set { _ctrlDirection = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(CtrlDirection)));
            }
        }

        public bool CopiedVisible
        {
            get { return _copiedVisible; }
            set { _copiedVisible = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(CopiedVisible)));
            }
        }

        /// <summary>
        /// Starting with an empty delegate lets every setter raise the event without a null check,
        /// including the setters the constructor calls before anyone subscribes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public ContentPageViewModel()
        {
            MenuBar = "menubar.png";
            MsgsColor = "White";
            InboxIcon = "InboxEmpty.png";
            // isInit is set before NumOfMsgs is assigned, so the assignment below counts as the
            // initial load rather than as new messages.
            isInit = true;
            // These fields are written directly and raise no notification, which is harmless
            // because no handler can be attached yet.
            _totalNumOfUsers = "View All";
            _moodIcon = "blankmood.png";
            _mood = "normal";
            object msgs = Code.AppProperties.GetAppProperty("Msgs");
            if (msgs != null)
            {
                // Unboxing needs the stored object to be an int; any other boxed type throws
                // InvalidCastException. LoginViewModel stores "Msgs" as the int 0.
                NumOfMsgs = (int)msgs;
            }
        }
        public string InboxIcon
        {
            get { return _inboxIcon; }
            set
            {
                _inboxIcon = value;
                PropertyChanged(this, new PropertyChangedEventArgs(nameof(InboxIcon)));
            }
        }
    }
}
