/*
 * Bindable item for one bar tab. Icon and StarIsVisible raise PropertyChanged on every set, even
 * to the same value. TabIndex, ActiveImg, InActiveImg and Text are plain properties, so a binding
 * won't see later changes to them. GetTimeAgo turns a past UTC time into a short English label.
 */
using System;

namespace App5.Views
{
    public class LanberaBarIcon : System.ComponentModel.INotifyPropertyChanged
    {
        string _icon;
        bool _starIsVisible;

        public int TabIndex { get; set; }
        public string ActiveImg { get; set; }
        public string InActiveImg { get; set; }
        public string Text { get; set; }
        public string Icon
        {
            get { return _icon; }
            set
            {
                _icon = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Icon)));
            }
        }

        public bool StarIsVisible
        {
            get { return _starIsVisible; }
            set
            {
                _starIsVisible = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(StarIsVisible)));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public string GetTimeAgo(DateTime date)
        {
            // Measured against UtcNow, so date should be UTC. A future date makes every difference
            // negative, and the method returns an empty string.
            var timeAgo = (DateTime.UtcNow - date).TotalDays;
            if (timeAgo >= 1)
            {
                // Checked in order on whole days: 7.5 days truncates to 7 and gives "A week ago"
                // before the > 7 test is reached. 8.2 days gives "Over one week", and 1 to 5 days
                // give labels such as "3 days ago".
                if (Math.Truncate(timeAgo) == 6)
                    return "almost week ago";
                else if (Math.Truncate(timeAgo) == 7)
         return "A week ago";
                else if (timeAgo > 7 && timeAgo < 30)
                    return "Over one week";
                else if (timeAgo >= 30)
                    return "Over one month";
                else
                    return Math.Truncate(timeAgo) + " days ago";
            }
            timeAgo = (DateTime.UtcNow - date).TotalHours;
            if (timeAgo >= 1)
            {
                return Math.Truncate(timeAgo) + " hours ago";
            }
            timeAgo = (DateTime.UtcNow - date).TotalMinutes;
            if (timeAgo >= 1)
            {
                return Math.Truncate(timeAgo) + " minutes ago";
            }
            timeAgo = (DateTime.UtcNow - date).TotalSeconds;
            if (timeAgo >= 1)
            {
                return Math.Truncate(timeAgo) + " seconds ago";
            }
            // Less than a second but at least a millisecond gives " a moment ago" with a leading
            // space; less than a millisecond gives "".
            timeAgo = (DateTime.UtcNow - date).TotalMilliseconds;
            if (timeAgo >= 1)
            {
                return " a moment ago";
            }

            return "";
        }
    }
}
