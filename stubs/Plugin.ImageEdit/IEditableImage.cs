// Stand-in for Plugin.ImageEdit (not served here): an image that can be resized and encoded.
namespace Plugin.ImageEdit.Abstractions
{
    public interface IEditableImage
    {
        IEditableImage Resize(int maxLength);

        byte[] ToJpeg(int quality);
    }
}
