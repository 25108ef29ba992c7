// Stand-in for FFImageLoading.Transformations (not served here): the crop transformation (nothing is drawn here).
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CropTransformation : ITransformation
    {
        public CropTransformation()
        {
        }

        public CropTransformation(double zoomFactor, double xOffset, double yOffset)
        {
        }
    }
}
