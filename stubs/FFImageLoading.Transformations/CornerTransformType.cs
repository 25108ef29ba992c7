// Stand-in for FFImageLoading.Transformations (not served here): how the corners transformation shapes corners.
namespace FFImageLoading.Transformations
{
    public enum CornerTransformType
    {
        AllRounded
    }
}
