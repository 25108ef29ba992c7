// Stand-in for FFImageLoading (not served here): a transformation applied to a loaded image.
namespace FFImageLoading.Work
{
    public interface ITransformation
    {
    }
}
