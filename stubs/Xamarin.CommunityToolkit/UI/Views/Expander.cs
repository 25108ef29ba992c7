// Stand-in for Xamarin.CommunityToolkit (not served here): Expander, a header that shows or hides its content when tapped.
using System;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    [ContentProperty(nameof(Content))]
    public class Expander : StackLayout
    {
        private readonly ContentView contentHolder = new ContentView { IsVisible = false };
        private readonly TapGestureRecognizer headerTap = new TapGestureRecognizer();
        private View header;

        public Expander()
        {
            Spacing = 0;
            Children.Add(contentHolder);
            headerTap.Tapped += (sender, e) =>
            {
                IsExpanded = !IsExpanded;
                Tapped?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler Tapped;

        public View Header
        {
            get { return header; }
            set
            {
                header = value;
                header.GestureRecognizers.Add(headerTap);
                Children.Insert(0, header);
            }
        }

        public View Content
        {
            get { return contentHolder.Content; }
            set { contentHolder.Content = value; }
        }

        /// <summary>
        /// Only expanded content is shown.
        /// </summary>
        public bool IsExpanded
        {
            get { return contentHolder.IsVisible; }
            set { contentHolder.IsVisible = value; }
        }

        public uint CollapseAnimationLength { get; set; }
    }
}
