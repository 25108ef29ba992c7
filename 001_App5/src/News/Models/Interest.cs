/*
 * Holds one selectable interest for binding: a title, an image link and an added flag whose setter
 * also switches the button icon, with PropertyChanged raised for the notified properties.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace App5.News.Models
{
    public class Interest : INotifyPropertyChanged
    {
        private string _title;
        private string _btnIcon;
        private bool _isInterestAdded;

        public string Title
        {
            // Reads upper-case the stored title while the stored value keeps its casing, so a
            // title must be assigned before it is read.
            get { return _title.ToUpper(); }
            set { _title = value; OnPropertyChanged("Title"); }
        }
        public string UrlToImage { get; set; }
        public string BtnIcon
        {
            get { return _btnIcon; }
            set { _btnIcon = value; OnPropertyChanged("BtnIcon"); }
        }


        public bool IsInterestAdded
        {
            get { return _isInterestAdded; }
            set { _isInterestAdded = value; OnPropertyChanged("IsInterestAdded");
                // Runs after the flag is stored, so BtnIcon tracks the new value and sends its own
                // notification.
                if(IsInterestAdded)
                { BtnIcon = "\uF00C"; }
                else
                { BtnIcon = "\uF067"; }
               
            }
        }

        public Interest()
        {
          
            IsInterestAdded = false;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string name = "")
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

}
