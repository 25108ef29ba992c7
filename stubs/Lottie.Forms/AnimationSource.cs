// Stand-in for Lottie.Forms (not served here): where an animation's file is read from.
namespace Lottie.Forms
{
    public enum AnimationSource
    {
        AssetOrBundle
    }
}
