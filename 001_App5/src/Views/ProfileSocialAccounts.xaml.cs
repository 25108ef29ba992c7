/*
 * Builds a list of a user's social accounts from a profile entity and shows it in a list view
 * whose height fits its rows. The view hides itself when the profile has no accounts. Each row is
 * a SocialAccount whose CopyIcon raises PropertyChanged, so ClearCopiedItem can reset the icons
 * and the bound rows redraw without rebinding.
 */
using SharedModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfileSocialAccounts : ContentView
    {

        /// <summary>
        /// Holds the rows bound to LvAccounts; ClearCopiedItem changes these same instances, which
        /// is how the list view sees the change.
        /// </summary>
        ObservableCollection<SocialAccount> socialAccounts;


        public ProfileSocialAccounts()
        {
            InitializeComponent();
        }

        public ProfileSocialAccounts(UserProfileEntity userProfile)
        {
            InitializeComponent();

            if (socialAccounts == null)
                socialAccounts = new ObservableCollection<SocialAccount>();

            // Each flag that is set adds one row, so rows always appear in this order: Facebook,
            // Whatsapp, Kik, Instagram, Snapchat.
            if (userProfile.HasFacebook)
            {
                socialAccounts.Add(new SocialAccount
                {
                    CopyIcon = "fa-regular.otf#Regular",
                    Icon = "pfacebook.png",
                    LabelText = "Facebook",
                    ValueText = userProfile.Facebook
                });
            }
            if (userProfile.HasWhatsapp)
            {
                socialAccounts.Add(new SocialAccount
                {
                    CopyIcon = "fa-regular.otf#Regular",
                    Icon = "pwhatsapp.png",
                    LabelText = "Whatsapp",
                    ValueText = userProfile.Whatsapp
                });
            }
            if (userProfile.HasKik)
            {
                socialAccounts.Add(new SocialAccount
                {
                    CopyIcon = "fa-regular.otf#Regular",
                    Icon = "pkik.png",
                    LabelText = "Kik",
                    ValueText = userProfile.Kik
                });
            }
            if (userProfile.HasInstagram)
            {
                socialAccounts.Add(new SocialAccount
                {
                    CopyIcon = "fa-regular.otf#Regular",
                    Icon = "pinstagram.png",
                    LabelText = "Instagram",
                    ValueText = userProfile.Instagram
                });
            }
            if (userProfile.HasSnapchat)
            {
                socialAccounts.Add(new SocialAccount
                {
                    CopyIcon = "fa-regular.otf#Regular",
                    Icon = "psnapchat.png",
                    LabelText = "Snapchat",
                    ValueText = userProfile.Snapchat
                });
            }

            if (socialAccounts.Any())
            {
                LvAccounts.ItemsSource = socialAccounts;
                // Each row is given 40 units, so three accounts give a height of 120.
                LvAccounts.HeightRequest = socialAccounts.Count * 40;
            }
            else
            {
                // With no accounts, the whole view is hidden rather than showing an empty list.
                this.IsVisible = false;
            }

        }

        /// <summary>
        /// Puts every row's copy icon back to the default glyph; each assignment raises
        /// PropertyChanged, so the bound rows update.
        /// </summary>
        public void ClearCopiedItem()
        {
            foreach (var item in socialAccounts)
            {
                item.CopyIcon = "fa-regular.otf#Regular";
            }
        }

    }

    public class SocialAccount : INotifyPropertyChanged
    {
        public string Icon { get; set; }
        public string LabelText { get; set; }
        public string ValueText { get; set; }


        private string copyicon;
        /// <summary>
        /// This is the only property that raises change notifications; Icon, LabelText and
        /// ValueText are set once, and later changes to them would not reach the view.
        /// </summary>
        public string CopyIcon
        {
            get { return copyicon; }
            set
            {
                copyicon = value;
                OnPropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// CallerMemberName supplies the calling property's name, so the CopyIcon setter reports
        /// "CopyIcon". The handler is copied to a local first so a subscriber removed between the
        /// null check and the call cannot cause a null invoke.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            var handler = PropertyChanged;
            if (handler != null) handler.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
