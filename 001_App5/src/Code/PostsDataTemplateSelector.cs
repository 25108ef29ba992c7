/*
 * Chooses a feed cell template for each list item. Reported-posts mode overrides everything else.
 * Otherwise a RecentMoodVM is classified by footer, news link, tips author, image and comment, and
 * any other item is treated as a PostFinalEntity whose flags are tested in a fixed priority order
 * that ends in the default cell. The five static templates are built here from cell types, while
 * the others are assigned from outside through the properties.
 */
using System;
using App5.Views;
using SharedModel;
using Xamarin.Forms;

namespace App5.Code
{
    /// <summary>
    /// Picks the feed cell of a post from its flags. The feed's own rows (greeting, new year,
    /// rules warning, headlines) and the reported posts have cells of their own.
    /// </summary>
    public class PostsDataTemplateSelector : DataTemplateSelector
    {
        // The account that posts the automatic tips (TipsCell).
        const string TipsUserId = "F0865FF5-122C-4B4B-9A08-BB429AE9D46C";

        /// <summary>
        /// Built once and shared by every selector instance, unlike the settable templates below.
        /// </summary>
        static readonly DataTemplate TemplateReported = new DataTemplate(typeof(ReportedPostCell));
        static readonly DataTemplate TemplateGoodMorning = new DataTemplate(typeof(GoodMorningPost));
        static readonly DataTemplate TemplateNewYear = new DataTemplate(typeof(NewYearPost));
        static readonly DataTemplate TemplateFeedRules = new DataTemplate(typeof(UnderstandingRulesCell));
        static readonly DataTemplate TemplateHeadLines = new DataTemplate(typeof(TopEntertainNews));

        public DataTemplate TemplateAds { get; set; }
        public DataTemplate TemplateDefaultItem { get; set; }
        public DataTemplate TemplateFeelings { get; set; }
        public DataTemplate TemplateNews { get; set; }
        public DataTemplate TemplateTips { get; set; }
        public DataTemplate TemplateVideo { get; set; }
        public DataTemplate TemplateLastItem { get; set; }
        public DataTemplate TemplateOnlyMood { get; set; }
        public DataTemplate TemplatePhotoItem { get; set; }

        /// <summary>
        /// Set while the list holds reported posts (sp_GetReportPosts_Result).
        /// </summary>
        public bool ReportedPostsMode { get; set; }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            if (ReportedPostsMode)
                return TemplateReported;

            // Example: a RecentMoodVM that is not a footer, has no news link, is not from the tips
            // account and has no image gets TemplateOnlyMood when its comment is empty and
            // TemplateDefaultItem otherwise.
            if (item is RecentMoodVM old)
                return old.IsFooterItem ? TemplateLastItem : !string.IsNullOrEmpty(old.NewsUrl) ? TemplateNews
                    : string.Equals(old.UserId, TipsUserId, StringComparison.OrdinalIgnoreCase) ? TemplateTips
                    : old.HasImage ? TemplatePhotoItem : string.IsNullOrEmpty(old.Comment) ? TemplateOnlyMood : TemplateDefaultItem;
            // Any item that is not a RecentMoodVM must be a PostFinalEntity; the cast throws for
            // anything else.
            var post = (PostFinalEntity)item;
            // The flags are checked in this order, so a post with several set gets the first
            // match; an ad that is also news gets TemplateAds.
            if (post.IsAds)
                return TemplateAds;
            if (post.IsFeedRulesWarning)
                return TemplateFeedRules;
            if (post.IsGoodMorning)
                return TemplateGoodMorning;
            if (post.IsNewYear)
                return TemplateNewYear;
            if (post.IsHeadLines)
                return TemplateHeadLines;
            if (post.IsNews == true)
                return TemplateNews;
            // The author id is compared ignoring case, as in the RecentMoodVM branch.
            if (string.Equals(post.UserId, TipsUserId, StringComparison.OrdinalIgnoreCase))
                return TemplateTips;
            if (post.HasMood == true)
                return TemplateFeelings;
            if (post.HasVideo == true)
                return TemplateVideo;
            return TemplateDefaultItem;
        }
    }
}
