// Stand-in for the social app's backend (not reachable here): posts, feeds, feedback, comments, reports.
using System.Text.Json;
using SharedModel;
using static Server.Store;

namespace Server
{
    public static class PostsApi
    {
        const int PageSize = 10;
        /// <summary>Reports (from different phones) that take a post out of the feeds until it is unblocked.</summary>
        const int BlockingReports = 3;
        /// <summary>Seconds a user waits between two posts.</summary>
        const int PostingPause = 60;

        public static void MapPosts(this IEndpointRouteBuilder api, Store s)
        {
            var posts = api.MapGroup("Posts");
            // Name, UserId, Content ("&" and the text), MoodId, TopicId, ImgBytes (base64), VideoLink,
            // IsSelfie: "1" posted, "2" too soon after the last post, "0" failed.
            posts.MapPost("SubmitPost", (Dictionary<string, JsonElement> d) =>
            {
                var author = s.Find(Text(d, "UserId")) ?? s.Find(Text(d, "Name"));
                if (author == null || author.Banned)
                    return Results.Json("0");
                if (s.Posts.Any(p => p.Author == author && p.Time > DateTime.UtcNow.AddSeconds(-PostingPause)))
                    return Results.Json("2");
                var post = new Post
                {
                    Author = author,
                    Text = Text(d, "Content")?.TrimStart('&'),
                    MoodId = Text(d, "MoodId"),
                    InterestId = Text(d, "TopicId"),
                    IsSelfie = Text(d, "IsSelfie") == "true"
                };
                var image = Text(d, "ImgBytes");
                var video = Text(d, "VideoLink");
                if (!string.IsNullOrEmpty(image))
                {
                    post.MediaUrl = $"{s.Root}/photos/{s.AddPhoto(Convert.FromBase64String(image))}.jpg";
                    post.MediaType = 0;
                }
                else if (!string.IsNullOrEmpty(video))
                {
                    post.MediaUrl = video;
                    post.MediaType = 1;
                }
                if (string.IsNullOrWhiteSpace(post.Text) && post.MediaType == null && post.MoodId == null)
                    return Results.Json("0");
                s.Posts.Add(post);
                s.AddPoints(author, 5, "Post");
                return Results.Json("1");
            });
            posts.MapGet("GetPost", (string username, string postId) =>
            {
                var post = Find(s, postId);
                return post == null ? null : Entity(s, post, s.Find(username));
            });
            posts.MapGet("DeletePost", (string postId) => s.Posts.Remove(Find(s, postId)));

            // Newest first; of one mood or interest when topicOrMoodId is given, of one user when userId is.
            posts.MapGet("GetRecentPosts", (int pageNo, string userName, string topicOrMoodId, string userId) =>
            {
                var viewer = s.Find(userName);
                var author = s.Find(userId);
                var found = Feed(s, viewer).Where(p => string.IsNullOrEmpty(topicOrMoodId) || Same(p.MoodId, topicOrMoodId) || Same(p.InterestId, topicOrMoodId))
                    .Where(p => string.IsNullOrEmpty(userId) || p.Author == author);
                return Entities(s, Page(found, pageNo, PageSize, 0), viewer);
            });
            // The week's posts with the most feedback, one page.
            posts.MapGet("GetTopPosts", (string userName, string topicId) =>
            {
                var viewer = s.Find(userName);
                var found = Feed(s, viewer).Where(p => !p.RemovedFromTop && p.Time > DateTime.UtcNow.AddDays(-7))
                    .Where(p => string.IsNullOrEmpty(topicId) || Same(p.MoodId, topicId) || Same(p.InterestId, topicId))
                    .OrderByDescending(p => p.Feedbacks.Count + p.Comments.Count).Take(PageSize * 2);
                return Entities(s, found, viewer);
            });
            posts.MapGet("GetFollowingPosts", (int pageNo, string userName, string userId) =>
            {
                var viewer = s.Find(userId) ?? s.Find(userName);
                return Entities(s, Page(Feed(s, viewer).Where(p => viewer != null && viewer.Following.Contains(p.Author.Id)), pageNo, PageSize, 0), viewer);
            });
            posts.MapGet("GetSameInterestsPosts", (int pageNo, string userName, string userId) =>
            {
                var viewer = s.Find(userId) ?? s.Find(userName);
                var found = Feed(s, viewer).Where(p => viewer != null && Guid.TryParse(p.InterestId, out var id) && viewer.Interests.Contains(id));
                return Entities(s, Page(found, pageNo, PageSize, 0), viewer);
            });
            posts.MapGet("GetSelfiesPosts", (int pageNo, string userName, string userId) =>
            {
                var viewer = s.Find(userId) ?? s.Find(userName);
                return Entities(s, Page(Feed(s, viewer).Where(p => p.IsSelfie), pageNo, PageSize, 0), viewer);
            });

            // PostId, Action ("1" like, "2" hug, "3" comment), FeedbackUserId, Content, MentionedUserId.
            posts.MapPost("SubmitFeedback", (Dictionary<string, JsonElement> d) =>
            {
                var post = Find(s, Text(d, "PostId"));
                var giver = s.Find(Text(d, "FeedbackUserId")) ?? s.Find(Text(d, "UserName"));
                if (post == null || giver == null)
                    return Results.Json("NotFound");
                var action = Text(d, "Action");
                if (action == "1" || action == "2")
                {
                    // One like or hug a user and post.
                    if (post.Feedbacks.ContainsKey(giver.Id))
                        return Results.Json("AlreadySent");
                    post.Feedbacks[giver.Id] = (action == "1" ? 1 : 2, DateTime.UtcNow);
                    s.AddPoints(giver, 1, action == "1" ? "Like" : "Hug");
                    s.Notify(post.Author, giver, 1, post.Id, action == "1" ? "liked your post" : "hugged your post");
                    return Results.Json("Succeeded");
                }
                if (action != "3")
                    return Results.Json("UnknownAction");
                var content = Text(d, "Content");
                if (string.IsNullOrWhiteSpace(content))
                    return Results.Json("Empty");
                if (post.Comments.Any(c => c.User == giver && c.Text == content && c.Time > DateTime.UtcNow.AddMinutes(-2)))
                    return Results.Json("Spamming");
                post.Comments.Add(new PostComment { User = giver, Text = content });
                s.AddPoints(giver, 1, "Comment");
                s.Notify(post.Author, giver, 5, post.Id, "commented: " + content);
                s.Notify(s.Find(Text(d, "MentionedUserId")), giver, 6, post.Id, "mentioned you: " + content);
                return Results.Json("Succeeded");
            });
            // Who liked (actionType "1") or hugged ("2") the post, as userId sees them.
            posts.MapGet("GetPostFeedback", (string postId, string userId, string actionType) =>
            {
                var post = Find(s, postId);
                var viewer = s.Find(userId);
                if (post == null)
                    return null;
                return post.Feedbacks.Where(f => f.Value.Action.ToString() == actionType).OrderByDescending(f => f.Value.Time)
                    .Select(f => (User: s.Find(f.Key.ToString()), f.Value)).Where(f => f.User != null).Select(f => new sp_GetPostFeedBackDetails_Result
                    {
                        UserID = f.User.Id,
                        UserName = f.User.Name,
                        ProfilePic = s.ImgUrl(f.User.Photo),
                        ActionTimeAgo = Ago(f.Value.Time),
                        FeedbackCode = (byte)f.Value.Action,
                        IsFollowing = viewer != null && viewer.Following.Contains(f.User.Id),
                        IsCurrentUser = f.User == viewer
                    }).ToList();
            });
            posts.MapGet("GetPostComments", (string postId) => Find(s, postId)?.Comments.Select(c => new sp_GetPostComments_Result
            {
                Id = c.Id,
                CommentContent = c.Text,
                SenderId = c.User.Id,
                PostId = Guid.Parse(postId),
                Name = c.User.Name,
                NameTime = $"{c.User.Name} {Ago(c.Time)}",
                CommentTime = Ago(c.Time),
                ProfilePic = s.ImgUrl(c.User.Photo),
                CommentDate = c.Time,
                IsSticker = false,
                IsText = true
            }).ToList());
            // type 1: the comment commentId; type 2: all comments of the post commentId.
            posts.MapGet("DeleteComments", (string commentId, int type) =>
            {
                if (type == 2)
                {
                    var post = Find(s, commentId);
                    post?.Comments.Clear();
                    return post != null;
                }
                return type == 1 && Guid.TryParse(commentId, out var id) && s.Posts.Any(p => p.Comments.RemoveAll(c => c.Id == id) > 0);
            });

            // "1" reported, "2" already reported from this phone, "0" failed.
            posts.MapGet("ReportPost", (string postId, string phoneId) =>
            {
                var post = Find(s, postId);
                if (post == null || string.IsNullOrEmpty(phoneId))
                    return Results.Json("0");
                return Results.Json(post.ReportedBy.Add(phoneId) ? "1" : "2");
            });
            // Flags a user: "1" flagged, "2" already flagged from this phone, "0" failed.
            posts.MapGet("FlagPost", (string userId, string phoneId) =>
            {
                var user = s.Find(userId);
                if (user == null || string.IsNullOrEmpty(phoneId))
                    return Results.Json("0");
                return Results.Json(user.FlaggedBy.Add(phoneId) ? "1" : "2");
            });
            posts.MapGet("GetReportedPosts", () => s.Posts.Where(p => p.ReportedBy.Count > 0).OrderByDescending(p => p.ReportedBy.Count)
                .Select(p => Entity(s, p, null)).Select(e => new sp_GetReportPosts_Result
                {
                    PostID = e.PostID, UserId = e.UserId, MoodId = e.MoodId, InterestId = e.InterestId, UserImg = e.UserImg, Name = e.Name,
                    HasMood = e.HasMood, Hushtag = e.Hushtag, PostText = e.PostText, MediaUrl = e.MediaUrl, HasVideo = e.HasVideo,
                    ImageRowHeight = e.ImageRowHeight, MediaType = e.MediaType, Likes = e.Likes, Hugs = e.Hugs, NumOfComments = e.NumOfComments,
                    PostTime = e.PostTime, HasImage = e.HasImage, IsNews = false, LikeImg = e.LikeImg, HugImg = e.HugImg,
                    CommentImg = e.CommentImg, FullWidth = -1
                }).ToList());
            posts.MapGet("UnblockPost", (string postId) => Mark(s, postId, p => p.ReportedBy.Clear()));
            posts.MapGet("MarkPostAsFake", (string postId) => Mark(s, postId, p => p.IsFake = true));
            posts.MapGet("RemovePostFromTop", (string postId) => Mark(s, postId, p => p.RemovedFromTop = true));
            posts.MapGet("NotASelfie", (string postId) => Mark(s, postId, p => p.IsSelfie = false));

            // Feedback and follow notifications; ActionType 1 like, hug or comment, 4 mention, 5 follow.
            posts.MapGet("GetLocalNotifications", (string userId) =>
            {
                var me = s.Find(userId);
                return s.Activities.Where(n => n.To == me && n.NotType != 4).OrderByDescending(n => n.Time).Take(50).Select(n =>
                {
                    var post = n.NotType == 3 ? null : s.Posts.FirstOrDefault(p => p.Id == n.RelatedItemId);
                    return new UserLocalNotification
                    {
                        ID = n.Id,
                        ActionTakerId = n.From.Id,
                        ActionRecieverId = me.Id,
                        ActionType = n.NotType == 3 ? 5 : n.NotType == 6 ? 4 : 1,
                        ActionDescription = n.Content,
                        ActionTakerName = n.From.Name,
                        NotTime = n.Time,
                        NotTimeAgo = Ago(n.Time),
                        RelatedPostId = n.NotType == 3 ? null : n.RelatedItemId,
                        RelatedPostPhoto = post?.MediaType == 0 ? post.MediaUrl : null,
                        ActionTakerPhoto = s.ImgUrl(n.From.Photo)
                    };
                }).ToList();
            });

            var news = api.MapGroup("News");
            // The news items of a country or language (category: its code, e.g. "US" or "AR"), newest first.
            news.MapGet("GetNews", (string category) => s.News.Where(n => Same(n.Category, category)).OrderByDescending(n => n.PublishedAt).ToList());
            // Stand-in for the news source: adds an item (Category its country or language code).
            api.MapPost("test/AddNews", (AutomaticNew item) =>
            {
                item.ID = s.News.Count + 1;
                item.PublishedAt ??= DateTime.UtcNow;
                s.News.Add(item);
                return item.ID;
            });
            // "channel": the channels' videos, of which there are none here; else the users' video posts.
            news.MapGet("GetYoutubes", (string category, string username, int pageNumber) =>
            {
                if (category == "channel")
                    return Results.Json(new List<MoodBasedContent>());
                var viewer = s.Find(username);
                return Results.Json(Entities(s, Page(Feed(s, viewer).Where(p => p.MediaType == 1), pageNumber, PageSize, 1), viewer).Select(e => new sp_getYoutubes_Result
                {
                    PostID = e.PostID, UserId = e.UserId, UserImg = e.UserImg, Name = e.Name, PostTime = e.PostTime, Comment = e.PostText,
                    NumOfComments = e.NumOfComments, Likes = e.Likes, Hugs = e.Hugs, MediaUrl = e.MediaUrl, FeedbackValue = e.FeedbackValue,
                    FeedBackSent = e.FeedBackSent, LikeImg = e.LikeImg, HugImg = e.HugImg, CommentImg = e.CommentImg
                }).ToList());
            });
        }

        /// <summary>The posts the viewer may see, newest first.</summary>
        static IEnumerable<Post> Feed(Store s, Account viewer) =>
            s.Posts.Where(p => s.Visible(viewer, p.Author) && p.ReportedBy.Count < BlockingReports).OrderByDescending(p => p.Time);

        static Post Find(Store s, string postId) =>
            Guid.TryParse(postId, out var id) ? s.Posts.FirstOrDefault(p => p.Id == id) : null;

        static bool Same(string id, string other) => string.Equals(id, other, StringComparison.OrdinalIgnoreCase);

        static IResult Mark(Store s, string postId, Action<Post> change)
        {
            var post = Find(s, postId);
            if (post == null)
                return Results.Json("0");
            change(post);
            return Results.Json("1");
        }

        /// <summary>A value of a JSON object body as text: strings as they are, other values as written.</summary>
        static string Text(Dictionary<string, JsonElement> d, string key) =>
            d.TryGetValue(key, out var v) && v.ValueKind != JsonValueKind.Null ? (v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText()) : null;

        static List<PostFinalEntity> Entities(Store s, IEnumerable<Post> posts, Account viewer) => posts.Select(p => Entity(s, p, viewer)).ToList();

        /// <summary>The post as the viewer sees it: the viewer's own like or hug and comments show.</summary>
        static PostFinalEntity Entity(Store s, Post p, Account viewer)
        {
            var mine = viewer != null && p.Feedbacks.TryGetValue(viewer.Id, out var f) ? f.Action : 0;
            var interest = s.Interests.FirstOrDefault(i => Same(i.ID.ToString(), p.InterestId));
            var mood = p.MoodId != null && Moods.TryGetValue(p.MoodId, out var m) ? m : null;
            return new PostFinalEntity
            {
                PostID = p.Id,
                UserId = p.Author.Id.ToString(),
                MoodId = p.MoodId,
                InterestId = p.InterestId,
                UserImg = s.ImgUrl(p.Author.Photo),
                Name = p.Author.Name,
                HasMood = p.MoodId != null,
                Mood = mood,
                MoodIcon = mood == null ? null : $"smiley_{mood}.png",
                Hushtag = interest != null ? "#" + interest.CommonLikeName : mood != null ? "#" + mood : string.IsNullOrWhiteSpace(p.Text) && p.MediaType != null ? "#media" : "#post",
                PostText = p.Text,
                Comment = p.Text,
                MediaUrl = p.MediaUrl,
                MediaType = p.MediaType,
                HasImage = p.MediaType == 0,
                HasVideo = p.MediaType == 1,
                ImageRowHeight = p.MediaType == 0 ? 300 : 0,
                LikeImg = mine == 1 ? "liked.png" : "like.png",
                HugImg = mine == 2 ? "huged.png" : "hug.png",
                CommentImg = viewer != null && p.Comments.Any(c => c.User == viewer) ? "comments.png" : "comment.png",
                Likes = p.Feedbacks.Count(x => x.Value.Action == 1),
                Hugs = p.Feedbacks.Count(x => x.Value.Action == 2),
                NumOfComments = p.Comments.Count,
                PostTime = Ago(p.Time),
                FeedBackSent = mine != 0,
                FeedbackValue = mine == 0 ? null : mine,
                IsFake = p.IsFake,
                IsNews = false
            };
        }
    }
}
