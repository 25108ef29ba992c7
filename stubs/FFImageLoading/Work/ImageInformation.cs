// Stand-in for FFImageLoading (not served here): the pixel sizes of a loaded image.
namespace FFImageLoading.Work
{
    public class ImageInformation
    {
        public int OriginalWidth { get; internal set; }

        public int OriginalHeight { get; internal set; }

        public int CurrentHeight { get; internal set; }
    }
}
