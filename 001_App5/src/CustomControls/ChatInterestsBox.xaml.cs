/*
 * Shows a box of interest tags that are either shared with or unique to the user being chatted
 * with, and reports when a tag is tapped. The constructor reads the target user's name and id only
 * when the current page is a NewChatPage. It then fills the heading spans and starts
 * LoadInterests. LoadInterests fetches the interests, hides the loading indicator, splits the list
 * by its common flag and calls CreateTopicLabel for each item. Exceptions are sent to App Center
 * through Crashes.TrackError instead of being rethrown.
 */
using App5.ViewModelOperations;
using App5.Views;
using Microsoft.AppCenter.Crashes;
using SharedModel;
using System;
using System.Linq;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace App5.CustomControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatInterestsBox : ContentView
    {
        /// <summary>
        /// Handlers receive the interest's display name, not its id.
        /// </summary>
        public delegate void InterestSelected(string selectedInterest);
        public event InterestSelected InterestIsSelected;
        /// <summary>
        /// Becomes true only after the fetched list turns out non-empty. It stays false while
        /// loading and when the search returns null or an empty list.
        /// </summary>
        public bool HasInterests = false;
        public ChatInterestsBox()
        {
            try {
                InitializeComponent();
                var currPage = Xamarin.Forms.Application.Current.MainPage;
                // This is an exact type comparison, so a subclass of NewChatPage would not match.
                // On any other page no load starts and the XAML's initial state stays as it is.
                if (PagesInstances.CurrentPage != null && PagesInstances.CurrentPage.GetType() == typeof(NewChatPage))
                {
                    string name = ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserName;
                    string id = ((NewChatPage)PagesInstances.CurrentPage).CurrentTargetedUserId;
                    SpanCommon1.Text = "Common interests between you and " + name;
                    SpanCommon2.Text = name + "'s ";
                    LoadInterests(App.CurrentUserId, id);
                }
            }
            catch (Exception ee) { Crashes.TrackError(ee); }
        }

        void LoadInterests(string userId,string targetedUserId)
        {
            // The constructor returns before results arrive. Queuing the work on the main thread
            // keeps the control updates after the await on the UI thread.
            Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    var result = await UsersOperations.Instance.SeacrhInterestsBetweenTwo(userId, targetedUserId);
                    // The indicator is hidden before the emptiness check, so it also disappears
                    // when no interests come back.
                    IndLoading.IsVisible = false;

                    if (result != null && result.Any())
                    {
                        HasInterests = true;
                        // For example, items flagged common true, false, true give two tags in
                        // LayoutUserTopics and one in LayoutUserTopics2.
                        var same = result.Where(a => a.common == true).ToList();
                        if (same.Any())
                        {
                            LytStart.IsVisible = true;
                            C1.IsVisible = true;
                            C2.IsVisible = true;
                            foreach (var interest in same)
                            {
                                CreateTopicLabel(interest.Name, interest.ID.ToString());
                            }
                        }
                        var diff = result.Where(a => a.common == false).ToList();
                        if (diff.Any())
                        {
                            // Either group shows LytStart, so it appears when at least one group
                            // has items.
                            LytStart.IsVisible = true;
                            NC1.IsVisible = true;
                            NC2.IsVisible = true;
                            foreach (var interest in diff)
                            {
                                CreateTopicLabel(interest.Name, interest.ID.ToString(), true);
                            }
                        }
                    }
                }
                catch (Exception ee) { Crashes.TrackError(ee); }
            });
        }

        void CreateTopicLabel(string name,string id,bool isDifferentInterests=false)
        {
            try {
                var par = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                };
                var label = new Label
                {
                    TextColor = Color.FromHex("#032d3c"),
                    FontSize = 14,
                    HorizontalTextAlignment = Xamarin.Forms.TextAlignment.Center,
                    Text = name,
                    ClassId = id
                };
                par.Children.Add(label);
                var butt = new Frame
                {
                    BackgroundColor = Color.FromHex("#ffdf9c"),
                    CornerRadius = 10,
                    Padding = new Thickness(10, 5, 10, 5),
                    Margin = 5,
                    HeightRequest = 25,
                    Content = par,
                    ClassId = id
                };
                var re = new TapGestureRecognizer();
                // The lambda captures this tag's name, so every tag reports its own interest
                // rather than the last one created.
                re.Tapped += (s, e) =>
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                    {
                        // With no subscribers, the null-conditional call skips silently.
                        InterestIsSelected?.Invoke(name);
                    });
                };
                butt.GestureRecognizers.Add(re);
                // The flag picks the container: different interests go to the second layout, and
                // shared ones to the first.
                if (isDifferentInterests)
                {
                    LayoutUserTopics2.Children.Add(butt);
                }
                else
                {
                    LayoutUserTopics.Children.Add(butt);
                }
            }
            catch (Exception ee) { Crashes.TrackError(ee); }
        }
    }
}
