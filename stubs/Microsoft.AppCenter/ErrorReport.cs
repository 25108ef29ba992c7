// Stand-in for Microsoft.AppCenter.Crashes (not served here): the report of a crash in the last session.
namespace Microsoft.AppCenter.Crashes
{
    public class ErrorReport
    {
        public string Id { get; set; }
    }
}
