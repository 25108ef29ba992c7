// Stand-in for FFImageLoading.Transformations (not served here): the rounded-corners transformation (nothing is drawn here).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class RoundedTransformation : ITransformation
    {
        public double Radius { get; set; }
    }
}
