// Stand-in for Lottie.Forms (not served here): how a repeated animation runs again.
namespace Lottie.Forms
{
    public enum RepeatMode
    {
        Restart,
        Reverse
    }
}
