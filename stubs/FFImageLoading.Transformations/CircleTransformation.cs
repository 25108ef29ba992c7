// Stand-in for FFImageLoading.Transformations (not served here): the circle transformation (nothing is drawn here).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }
}
