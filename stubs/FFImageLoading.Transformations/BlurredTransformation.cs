// Stand-in for FFImageLoading.Transformations (not served here): the blurred transformation (nothing is drawn here).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class BlurredTransformation : ITransformation
    {
    }
}
