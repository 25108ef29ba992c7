// Stand-in for the news feed's trends service (not reachable here): trend items, kept in memory.
namespace Server
{
    public static class TrendsApi
    {
        public class Trend
        {
            public int ID, TypeId;
            public long TrendKeywordId;
            public string Title, Author, Description, Url, UrlToImage, Published, Category;
            public DateTime? PublishedAt;
        }

        public static void MapTrends(this IEndpointRouteBuilder api)
        {
            var trends = new List<Trend>();
            // The items of a type, newest first; topOnly: the newest of each trend keyword.
            api.MapGet("trends/gettrends", (int type, int topOnly) =>
            {
                var items = trends.Where(t => t.TypeId == type).OrderByDescending(t => t.PublishedAt);
                return topOnly == 0 ? items.ToList() : items.GroupBy(t => t.TrendKeywordId).Select(g => g.First()).ToList();
            });
            // The collector's part, for tests and tries: a found item joins the trends.
            api.MapPost("trends/addtrend", (Trend trend) =>
            {
                trend.ID = trends.Count + 1;
                trend.PublishedAt ??= DateTime.UtcNow;
                trends.Add(trend);
                return trend.ID;
            });
        }
    }
}
