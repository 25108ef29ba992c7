// Stand-in for Plugin.ImageEdit (not served here): decodes images with SkiaSharp.
using System.Threading.Tasks;
using Plugin.ImageEdit.Abstractions;
using SkiaSharp;

namespace Plugin.ImageEdit
{
    public class CrossImageEdit : IImageEdit
    {
        public static IImageEdit Current { get; } = new CrossImageEdit();

        public Task<IEditableImage> CreateImageAsync(byte[] imageArray)
        {
            return Task.Run(() => (IEditableImage)new EditableImage(SKBitmap.Decode(imageArray)));
        }
    }
}
