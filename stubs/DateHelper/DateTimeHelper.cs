// Stand-in for DateHelper (a project of the original solution that is not here): dates as Unix milliseconds and as a feed's "how long ago" text.
using System;
using Humanizer;

namespace DateHelper
{
    public static class DateTimeHelper
    {
        public static long ReturnLongFromDateTime(DateTime date)
        {
            return new DateTimeOffset(date.ToUniversalTime()).ToUnixTimeMilliseconds();
        }

        public static string ReturnFeedFormatedDate(long date)
        {
            return DateTimeOffset.FromUnixTimeMilliseconds(date).UtcDateTime.Humanize(utcDate: true);
        }
    }
}
