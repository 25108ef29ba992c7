using System;
using System.ComponentModel;

namespace SharedModel
{
    /// <summary>
    /// One conversation of a user's list; UserName and UserImg are the other participant's.
    /// ImgSelect and IsSelecting raise PropertyChanged, since the lists change them on shown rows.
    /// </summary>
    public class sp_GetUserConversations_Result : INotifyPropertyChanged
    {
        string _imgSelect;
        bool _isSelecting;
        public event PropertyChangedEventHandler PropertyChanged;

        public Guid ConvoID { get; set; }
        public Guid FirstUserID { get; set; }
        public Guid SecondUserID { get; set; }
        public string UserName { get; set; }
        public string UserImg { get; set; }
        public string LastMsg { get; set; }
        public string LastMsgTime { get; set; }
        public string StatusText { get; set; }
        public string TitleColor { get; set; }
        public bool IsSelected { get; set; }
        public string AllRowColor { get; set; }

        public string ImgSelect
        {
            get { return _imgSelect; }
            set
            {
                _imgSelect = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ImgSelect"));
            }
        }

        public bool IsSelecting
        {
            get { return _isSelecting; }
            set
            {
                _isSelecting = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSelecting"));
            }
        }
    }
}
