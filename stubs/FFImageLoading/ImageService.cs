// Stand-in for FFImageLoading (not served here): the image service and its memory cache of loaded images.
using System.Collections.Concurrent;

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        /// <summary>
        /// Loaded image bytes by source (url or file name).
        /// </summary>
        internal ConcurrentDictionary<string, byte[]> MemoryCache { get; } = new ConcurrentDictionary<string, byte[]>();

        public void InvalidateMemoryCache()
        {
            MemoryCache.Clear();
        }
    }
}
