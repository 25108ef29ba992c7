// Stand-in for FFImageLoading.Transformations (not served here): the corners transformation (nothing is drawn here).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CornersTransformation : ITransformation
    {
        public CornerTransformType CornersTransformType { get; set; }
    }
}
