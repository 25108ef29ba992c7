// Stand-in for Plugin.ImageEdit (not served here): the type that the code's `using Tag = Plugin.ImageEdit.Tag;` alias names.
namespace Plugin.ImageEdit
{
    public class Tag
    {
    }
}
