// Stand-in for FFImageLoading.Svg.Forms (not served here): the image view for SVG sources.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
