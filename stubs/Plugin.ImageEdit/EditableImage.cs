// Stand-in for Plugin.ImageEdit (not served here): an image held as a SkiaSharp bitmap.
using System;
using Plugin.ImageEdit.Abstractions;
using SkiaSharp;

namespace Plugin.ImageEdit
{
    internal class EditableImage : IEditableImage
    {
        private SKBitmap _bitmap;

        public EditableImage(SKBitmap bitmap)
        {
            _bitmap = bitmap;
        }

        // Scales the image so that its longer side is maxLength pixels, keeping its aspect ratio.
        public IEditableImage Resize(int maxLength)
        {
            double scale = (double)maxLength / Math.Max(_bitmap.Width, _bitmap.Height);
            var info = new SKImageInfo((int)Math.Round(_bitmap.Width * scale), (int)Math.Round(_bitmap.Height * scale));
            var resized = _bitmap.Resize(info, new SKSamplingOptions(SKFilterMode.Linear));
            _bitmap.Dispose();
            _bitmap = resized;
            return this;
        }

        public byte[] ToJpeg(int quality)
        {
            using (var image = SKImage.FromBitmap(_bitmap))
            using (var data = image.Encode(SKEncodedImageFormat.Jpeg, quality))
            {
                return data.ToArray();
            }
        }
    }
}
