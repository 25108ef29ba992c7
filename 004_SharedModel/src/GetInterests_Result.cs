/*
 * Holds one interest entry: an ID, a name, a selection flag and a color string. Every assignment
 * to any of the four properties raises PropertyChanged, so a bound view can refresh on change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SharedModel
{
    public class GetInterests_Result : INotifyPropertyChanged
    {
        #region Private Members

        Guid _id;
        string _commonLikeName;
        bool _isSelected;

        string _interestColor;

        #endregion

        #region Public Members

        public Guid ID
        {
            get { return _id; }
            set
            {
                _id = value;
                // Raised on every assignment, even when the new value equals the old one. The
                // literal name must match the property name for bindings to pick it up.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ID"));
            }
        }

        public string CommonLikeName
        {
            get { return _commonLikeName; }
            set
            {
                _commonLikeName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("CommonLikeName"));
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IsSelected"));
            }
        }

        public string InterestColor
        {
            get { return _interestColor; }
            set
            {
                _interestColor = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("InterestColor"));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Starts with an empty handler, so the setters' ?.Invoke calls find a non-null delegate
        /// even with no subscribers.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        #endregion

        #region Private Methods

        /// <summary>
        /// CallerMemberName fills in the calling member's name when no argument is passed. Returns
        /// without raising if no handler is attached.
        /// </summary>
        void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged == null)
                return;

            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
