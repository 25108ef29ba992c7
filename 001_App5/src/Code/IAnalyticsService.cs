/*
 * Contract for logging one named event with a single parameter name and its value.
 */
namespace App5.Code
{
    public interface IAnalyticsService
    {
        void LogEvent(string eventId, string paramName, string value);
    }
}
