/*
 * Builds the profile page's view tree in code. A pull-to-refresh view wraps a root grid that
 * stacks a scrolling content grid (header image, profile details, overlapping avatar) under a
 * translucent footer holding the follow and message buttons. Every named control is stored in a
 * field, and its tap or click events are wired to the page's handlers. The admin buttons, founder
 * badge, gender, age and about sections start hidden, and the profile info, avatar and footer
 * start fully transparent.
 */
using System;
using App5.ViewModels;
using Microsoft.AppCenter.Crashes;
using Splat;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace App5.Views
{
    public partial class UserProfile : BaseView
    {
        private RefreshView RVRefresh;
        /// <summary>
        /// The 50-unit bottom margin keeps the end of the scroll content from sitting under
        /// FooterBar, which shares the root grid cell.
        /// </summary>
        private ScrollView SvMain;
        private Image ImgHeaderImg;
        private TapGestureRecognizer GestProfilePic;
        private TapGestureRecognizer GoBack;
        private Image ImgBack;
        private StackLayout ProfileInfo;
        private StackLayout LytFounder;
        private Label LblName;
        private Button BtnBan;
        private Button BtnDeleteProfilePic;
        private Button BtnDeleteProfileAbout;
        private Label LblLastSeen;
        private Label LblMood;
        private Label LblJoinDate;
        private StackLayout LytCountry;
        private Label LblLocation;
        private TapGestureRecognizer OpenPosts;
        private Label LblPostsNum;
        private TapGestureRecognizer OpenFollowers;
        private Label LblFollowersNum;
        private Label LblPointsNum;
        private StackLayout LytGender;
        private Label LblGender;
        private StackLayout LytAge;
        /// <summary>
        /// This span holds only the number, and a second fixed span in the same label appends "
        /// years old".
        /// </summary>
        private Span LblAge;
        private StackLayout SocialAccountsContainers;
        private StackLayout AboutContainer;
        private Span LblAbout;
        private Span LblMore;
        private TapGestureRecognizer OpenMore;
        private StackLayout InterestsContainer;
        private StackLayout PhotosContainer;
        /// <summary>
        /// A -50 top margin pulls this picture up so it overlaps the bottom edge of the header.
        /// </summary>
        private PancakeView ProfilePicture;
        private Image ImgProfilePic;
        private PancakeView FooterBar;
        private Button BtnFollow;
        private Button BtnSendMessage;

        public UserProfile()
        {
            InitializeComponent();

            NavigationPage.SetHasBackButton(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);
        }

        /// <summary>
        /// The three style and font resources are read by key first, so a missing key throws before
        /// any field is assigned.
        /// </summary>
        private void InitializeComponent()
        {
            var iconLabelStyle = (Style)Application.Current.Resources["IconLabelStyle"];
            var valueLabelStyle = (Style)Application.Current.Resources["ValueLabelStyle"];
            var fontAwesomeSolid = (string)Application.Current.Resources["FontAwesomeSolid"];

            var greyText = Color.FromHex("#909090");
            var separatorColor = Color.FromHex("#E4E4E4");
            var accentColor = Color.FromHex("#2450FF");

            Button CreateAdminButton(string text, EventHandler clicked)
            {
                var button = new Button
                {
                    Margin = new Thickness(0, 0, 0, 0),
                    Padding = new Thickness(5, 0, 5, 0),
                    BackgroundColor = Color.LightGray,
                    FontSize = 12,
                    HeightRequest = 30,
                    IsVisible = false,
                    Text = text,
                    VerticalOptions = LayoutOptions.Start
                };
                button.Clicked += clicked;
                return button;
            }

            Label CreateIconLabel(string text)
            {
                return new Label { Style = iconLabelStyle, Text = text };
            }

            BoxView CreateSeparator()
            {
                return new BoxView
                {
                    Margin = new Thickness(0, 15, 0, 5),
                    BackgroundColor = separatorColor,
                    HeightRequest = 1,
                    HorizontalOptions = LayoutOptions.FillAndExpand
                };
            }

            BackgroundColor = Color.White;
            NavigationPage.SetHasBackButton(this, false);
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);

            RVRefresh = new RefreshView();
            RVRefresh.Refreshing += RVRefresh_Refreshing;

            var rootGrid = new Grid { Padding = new Thickness(0), RowSpacing = 0 };

            SvMain = new ScrollView
            {
                Margin = new Thickness(0, 0, 0, 50),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var contentGrid = new Grid { RowSpacing = 0 };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(180) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Header
            var headerLayout = new StackLayout();
            Grid.SetRow(headerLayout, 0);
            var headerGrid = new Grid();

            ImgHeaderImg = new Image { Aspect = Aspect.AspectFill };
            GestProfilePic = new TapGestureRecognizer();
            GestProfilePic.Tapped += GestProfilePic_Tapped;
            ImgHeaderImg.GestureRecognizers.Add(GestProfilePic);
            headerGrid.Children.Add(ImgHeaderImg);

            headerGrid.Children.Add(new BoxView
            {
                BackgroundColor = new Color(0, 0, 0, 0.4),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            });

            var backLayout = new StackLayout
            {
                Margin = new Thickness(20),
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            GoBack = new TapGestureRecognizer();
            GoBack.Tapped += GoBack_Tapped;
            backLayout.GestureRecognizers.Add(GoBack);
            ImgBack = new Image
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 12,
                Source = ImageSource.FromFile("back")
            };
            backLayout.Children.Add(ImgBack);
            backLayout.Children.Add(new Label
            {
                FontFamily = "PoppinsRegular",
                FontSize = 14,
                Text = "Back",
                TextColor = Color.White
            });
            headerGrid.Children.Add(backLayout);

            headerLayout.Children.Add(headerGrid);
            contentGrid.Children.Add(headerLayout);

            // Body
            var bodyLayout = new StackLayout { BackgroundColor = Color.White };
            Grid.SetRow(bodyLayout, 1);

            ProfileInfo = new StackLayout
            {
                Margin = new Thickness(20, 60, 20, 0),
                Opacity = 0
            };

            LytFounder = new StackLayout
            {
                Margin = new Thickness(0, -50, 0, 20),
                HorizontalOptions = LayoutOptions.End,
                IsVisible = false,
                Orientation = StackOrientation.Horizontal
            };
            LytFounder.Children.Add(new Label
            {
                FontFamily = "PoppinsBold",
                FontSize = 16,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "#1",
                TextColor = Color.DeepPink
            });
            ProfileInfo.Children.Add(LytFounder);

            var nameLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            LblName = new Label
            {
                FontFamily = "PoppinsBold",
                FontSize = 20,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.Black
            };
            nameLayout.Children.Add(LblName);

            var adminLayout = new StackLayout { HorizontalOptions = LayoutOptions.End };
            BtnBan = CreateAdminButton("Ban", BtnBan_Clicked);
            adminLayout.Children.Add(BtnBan);
            BtnDeleteProfilePic = CreateAdminButton("Delete Profile Pic", BtnDeleteProfilePic_Clicked);
            adminLayout.Children.Add(BtnDeleteProfilePic);
            BtnDeleteProfileAbout = CreateAdminButton("Delete 'About'", BtnDeleteProfileAbout_Clicked);
            adminLayout.Children.Add(BtnDeleteProfileAbout);
            nameLayout.Children.Add(adminLayout);
            ProfileInfo.Children.Add(nameLayout);

            LblLastSeen = new Label { FontFamily = "PoppinsRegular", FontSize = 12, TextColor = greyText };
            ProfileInfo.Children.Add(LblLastSeen);

            LblMood = new Label { FontFamily = "PoppinsRegular", FontSize = 12, TextColor = greyText };
            ProfileInfo.Children.Add(LblMood);

            // Join date and location
            var infoGrid = new Grid { Margin = new Thickness(0, 10, 0, 0), ColumnSpacing = -30 };
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            infoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var joinDateLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Start,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(joinDateLayout, 0);
            joinDateLayout.Children.Add(CreateIconLabel("\uF073"));
            LblJoinDate = new Label
            {
                FontFamily = "PoppinsMedium",
                FontSize = 14,
                Style = valueLabelStyle,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            joinDateLayout.Children.Add(LblJoinDate);
            infoGrid.Children.Add(joinDateLayout);

            LytCountry = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(LytCountry, 1);
            LytCountry.Children.Add(CreateIconLabel("\uF041"));
            LblLocation = new Label
            {
                FontFamily = "PoppinsMedium",
                FontSize = 14,
                Style = valueLabelStyle,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            LytCountry.Children.Add(LblLocation);
            infoGrid.Children.Add(LytCountry);

            ProfileInfo.Children.Add(infoGrid);
            ProfileInfo.Children.Add(CreateSeparator());

            // Counters
            var countersGrid = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            countersGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var postsLayout = new StackLayout { HorizontalOptions = LayoutOptions.StartAndExpand };
            Grid.SetColumn(postsLayout, 0);
            OpenPosts = new TapGestureRecognizer();
            OpenPosts.Tapped += OpenPosts_Tapped;
            postsLayout.GestureRecognizers.Add(OpenPosts);
            LblPostsNum = new Label
            {
                FontFamily = "PoppinsBold",
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            postsLayout.Children.Add(LblPostsNum);
            postsLayout.Children.Add(new Label
            {
                FontFamily = "PoppinsMedium",
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = iconLabelStyle,
                Text = "Posts",
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            countersGrid.Children.Add(postsLayout);

            var followersLayout = new StackLayout { HorizontalOptions = LayoutOptions.CenterAndExpand };
            Grid.SetColumn(followersLayout, 1);
            OpenFollowers = new TapGestureRecognizer();
            OpenFollowers.Tapped += OpenFollowers_Tapped;
            followersLayout.GestureRecognizers.Add(OpenFollowers);
            LblFollowersNum = new Label
            {
                FontFamily = "PoppinsBold",
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            followersLayout.Children.Add(LblFollowersNum);
            followersLayout.Children.Add(new Label
            {
                FontFamily = "PoppinsMedium",
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = iconLabelStyle,
                Text = "Followers",
                VerticalOptions = LayoutOptions.FillAndExpand
            });
            countersGrid.Children.Add(followersLayout);

            var pointsLayout = new StackLayout { HorizontalOptions = LayoutOptions.EndAndExpand };
            Grid.SetColumn(pointsLayout, 2);
            LblPointsNum = new Label
            {
                FontFamily = "PoppinsBold",
                FontSize = 16,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            pointsLayout.Children.Add(LblPointsNum);
            pointsLayout.Children.Add(new Label
            {
                FontFamily = "PoppinsMedium",
                FontSize = 12,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Style = iconLabelStyle,
                Text = "Points",
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            countersGrid.Children.Add(pointsLayout);

            ProfileInfo.Children.Add(countersGrid);
            ProfileInfo.Children.Add(CreateSeparator());

            // Gender and age
            var detailsGrid = new Grid { Margin = new Thickness(0, 10, 0, 0) };
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            LytGender = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(LytGender, 0);
            LytGender.GestureRecognizers.Add(new TapGestureRecognizer());
            LytGender.Children.Add(CreateIconLabel("\uF183\uF182"));
            LblGender = new Label
            {
                FontFamily = "PoppinsRegular",
                FontSize = 14,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = valueLabelStyle,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            LytGender.Children.Add(LblGender);
            detailsGrid.Children.Add(LytGender);

            LytAge = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Orientation = StackOrientation.Horizontal
            };
            Grid.SetColumn(LytAge, 1);
            LytAge.Children.Add(CreateIconLabel("\uF133"));
            LblAge = new Span { FontSize = 14, Text = "" };
            var ageText = new FormattedString();
            ageText.Spans.Add(LblAge);
            ageText.Spans.Add(new Span
            {
                FontSize = 12,
                Text = " years old",
                TextColor = Color.FromHex("#757575")
            });
            LytAge.Children.Add(new Label
            {
                FontFamily = "PoppinsRegular",
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Style = valueLabelStyle,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                FormattedText = ageText
            });
            detailsGrid.Children.Add(LytAge);

            ProfileInfo.Children.Add(detailsGrid);

            SocialAccountsContainers = new StackLayout();
            ProfileInfo.Children.Add(SocialAccountsContainers);

            // About
            AboutContainer = new StackLayout { IsVisible = false };
            AboutContainer.Children.Add(new Label
            {
                FontFamily = "PoppinsBold",
                FontSize = 14,
                Style = iconLabelStyle,
                Text = "About Me",
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            LblAbout = new Span { FontSize = 13, Text = "" };
            LblMore = new Span { FontSize = 13, Text = "More", TextColor = accentColor };
            OpenMore = new TapGestureRecognizer();
            OpenMore.Tapped += OpenMore_Tapped;
            LblMore.GestureRecognizers.Add(OpenMore);
            var aboutText = new FormattedString();
            aboutText.Spans.Add(LblAbout);
            aboutText.Spans.Add(LblMore);
            AboutContainer.Children.Add(new Label
            {
                FontFamily = "PoppinsRegular",
                Style = valueLabelStyle,
                FormattedText = aboutText
            });
            ProfileInfo.Children.Add(AboutContainer);

            InterestsContainer = new StackLayout();
            ProfileInfo.Children.Add(InterestsContainer);

            PhotosContainer = new StackLayout { Padding = new Thickness(0, 0, 0, 10) };
            ProfileInfo.Children.Add(PhotosContainer);

            bodyLayout.Children.Add(ProfileInfo);
            contentGrid.Children.Add(bodyLayout);

            // Profile picture
            ProfilePicture = new PancakeView
            {
                Margin = new Thickness(20, -50, 0, 0),
                Padding = new Thickness(1.5),
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(50),
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Opacity = 0,
                VerticalOptions = LayoutOptions.StartAndExpand,
                WidthRequest = 100
            };
            Grid.SetRow(ProfilePicture, 1);
            Grid.SetRowSpan(ProfilePicture, 3);

            var pictureFrame = new PancakeView
            {
                BackgroundColor = Color.White,
                CornerRadius = new CornerRadius(50),
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 100
            };

            ImgProfilePic = new Image
            {
                Aspect = Aspect.AspectFill,
                Scale = 2,
                TranslationY = -20
            };
            var profilePicTap = new TapGestureRecognizer();
            profilePicTap.Tapped += GestProfilePic_Tapped;
            ImgProfilePic.GestureRecognizers.Add(profilePicTap);

            pictureFrame.Content = ImgProfilePic;
            ProfilePicture.Content = pictureFrame;
            contentGrid.Children.Add(ProfilePicture);

            SvMain.Content = contentGrid;
            rootGrid.Children.Add(SvMain);

            // Footer
            FooterBar = new PancakeView
            {
                Margin = new Thickness(0, 0, 0, 0),
                BackgroundColor = Color.FromHex("#BFFFFFFF"),
                Opacity = 0,
                VerticalOptions = LayoutOptions.EndAndExpand
            };

            var footerGrid = new Grid { Margin = new Thickness(20) };
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            footerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(42) });

            BtnFollow = new Button
            {
                BackgroundColor = accentColor,
                CornerRadius = 6,
                HeightRequest = 42,
                Text = "Follow",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(BtnFollow, 0);
            BtnFollow.Clicked += GestFollow_Tapped;
            footerGrid.Children.Add(BtnFollow);

            BtnSendMessage = new Button
            {
                BackgroundColor = accentColor,
                CornerRadius = 6,
                FontFamily = fontAwesomeSolid,
                HeightRequest = 42,
                Text = "\uF124",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            Grid.SetColumn(BtnSendMessage, 1);
            BtnSendMessage.Clicked += GestMessage_Tapped;
            footerGrid.Children.Add(BtnSendMessage);

            FooterBar.Content = footerGrid;
            rootGrid.Children.Add(FooterBar);

            RVRefresh.Content = rootGrid;
            Content = RVRefresh;
        }
    }
}
