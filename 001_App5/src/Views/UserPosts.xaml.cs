using System;
using System.Collections.ObjectModel;
using System.Linq;
using App5.ViewModelOperations;
using SharedModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    /// <summary>
    /// One user's posts (route "UserPosts?id=&amp;name="), a page at a time as the list is
    /// scrolled.
    /// </summary>
    [QueryProperty(nameof(UserId), "id")]
    [QueryProperty(nameof(UserName), "name")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserPosts : ContentPage
    {
        readonly ObservableCollection<PostFinalEntity> _posts = new ObservableCollection<PostFinalEntity>();
        int _pageNo;
        bool _loading;

        public string UserId { get; set; }

        public string UserName
        {
            get => LblTitle.Text;
            set => LblTitle.Text = value + "'s posts";
        }

        public UserPosts()
        {
            InitializeComponent();
            LvPosts.ItemsSource = _posts;
        }

        protected override void OnAppearing()
        {
            PagesInstances.CurrentPage = this;
            if (_pageNo == 0)
                LoadPosts();
        }

        void LvPosts_RemainingItemsThresholdReached(object sender, EventArgs e)
        {
            LoadPosts();
        }

        void LoadPosts()
        {
            if (_loading)
                return;
            _loading = true;
            Device.BeginInvokeOnMainThread(async () =>
            {
                var posts = await PostsOperations.Instance.GetRecentPosts(_pageNo, App.CurrentUserName, null, PostType.UserPosts, UserId);
                if (posts != null && posts.Any())
                {
                    _pageNo++;
                    foreach (var post in posts.Where(p => _posts.All(a => a.PostID != p.PostID)))
                    {
                        // As the feed shows them (PostsControl).
                        post.FullWidth = (App.CurrentAndroidOptions.CurrentScreenWidth ?? 360) - 16;
                        post.FinalMediaUrl = string.IsNullOrEmpty(post.ThumbnailUrl) ? post.MediaUrl : post.ThumbnailUrl;
                        post.FinalProfileUrl = string.IsNullOrEmpty(post.ProfilePicThumbnail) ? post.UserImg : post.ProfilePicThumbnail;
                        _posts.Add(post);
                    }
                }
                _loading = false;
            });
        }
    }
}
