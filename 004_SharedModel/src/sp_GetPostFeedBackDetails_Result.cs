/*
 * Holds one feedback entry and notifies bound listeners only when ButtonColor or ButtonText is
 * assigned; the other properties raise no event, so changing them after binding does not reach
 * listeners. Each of the two setters stores the backing field first and then raises
 * PropertyChanged with the property name, so handlers read the new value, and it raises the event
 * on every assignment, even of the same value.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SharedModel
{
    public class sp_GetPostFeedBackDetails_Result : INotifyPropertyChanged
    {
        string _buttonColor, _buttonText;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Lets other code raise PropertyChanged for any name; the null-conditional call skips
        /// raising when nothing is subscribed.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public System.Guid UserID { get; set; }
        public string UserName { get; set; }
        public string ProfilePic { get; set; }
        public string ActionTimeAgo { get; set; }
        public Nullable<byte> FeedbackCode { get; set; }
        public Nullable<bool> IsFollowing { get; set; }
        public Nullable<bool> IsCurrentUser { get; set; }
        public string ButtonColor
        {
            get
            {
                return _buttonColor;
            }
            set
            {
                _buttonColor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ButtonColor"));
            }
        }

        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                _buttonText = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ButtonText"));
            }
        }

        public sp_GetPostFeedBackDetails_Result() { }
    }
}
