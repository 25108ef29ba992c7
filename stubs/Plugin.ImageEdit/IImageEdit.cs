// Stand-in for Plugin.ImageEdit (not served here): makes an editable image from encoded bytes.
using System.Threading.Tasks;

namespace Plugin.ImageEdit.Abstractions
{
    public interface IImageEdit
    {
        Task<IEditableImage> CreateImageAsync(byte[] imageArray);
    }
}
